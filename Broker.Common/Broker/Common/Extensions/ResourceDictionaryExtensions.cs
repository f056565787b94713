using System.Windows;

namespace Broker.Common.Extensions
{
    using Broker.Common.Types;
    using System;
    using System.Linq;
    using System.Windows;

    public static class ResourceDictionaryExtensions
    {
        public static void AddToCurrentApplication(this ResourceDictionary? self)
        {
            if (!(self?.Source).IsValid() || !(Application.Current?.Resources?.MergedDictionaries).IsValid())
                return;

            //clone the source so that we can iterate on it without interfering with the MergedDictionaries collection (we need a copy because a control cannot be added to 2 trees at the same time)
            var newDict = new ResourceDictionary
            {
                Source = self.Source
            };

            //if it already exists, don't add it again as it'll cause a crash
            if (Application.Current.Resources.ContainsSource(newDict.Source))
                return;

            //move the inner MergedDictionaries to the application root instead of nesting them
            if (newDict.MergedDictionaries.IsValid() && newDict.MergedDictionaries.Any())
            {
                foreach (var innerDict in newDict.MergedDictionaries)
                {
                    //clone the inner source dict so we can add it w/o worrying about the tree
                    var innerNewDict = new ResourceDictionary
                    {
                        Source = innerDict.Source
                    };
                    //if it already exists, don't add it again as it'll cause a crash
                    if (!Application.Current.Resources.ContainsSource(innerNewDict.Source))
                        Application.Current.Resources.MergedDictionaries.Add(innerNewDict);
                }
                newDict.MergedDictionaries.Clear();
            }
            //finally merge the current dictionary into the Application root resource dictionary holder
            Application.Current.Resources.MergedDictionaries.Add(newDict);
        }

        public static bool ContainsSource(this ResourceDictionary self, Uri source)
        {
            if (!(self?.MergedDictionaries).IsValid() || !source.IsValid())
                return false;

            return self.MergedDictionaries.Any(x => x.Source?.OriginalString.InsensitiveEquals(source.OriginalString) == true);
        }
    }
}
