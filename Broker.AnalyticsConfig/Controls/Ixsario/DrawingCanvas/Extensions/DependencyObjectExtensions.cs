using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Broker.AnalyticsConfig.Controls.Ixsario.DrawingCanvas.Extensions {
    /// <summary>
    /// Provides extension methods for DependencyObject.
    /// </summary>
    public static class DependencyObjectExtensions {

        /// <summary>
        /// Returns an enumerable collection of the children of the parent DependencyObject.
        /// </summary>
        /// <param name="parent">The parent DependencyObject whose children are to be retrieved.</param>
        /// <returns>An enumerable collection of the children of the parent DependencyObject.</returns>
        public static IEnumerable<DependencyObject> GetVisualChildren(this DependencyObject parent) {
            var count = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < count; i++) {
                yield return VisualTreeHelper.GetChild(parent, i);
            }
        }
        /// <summary>
        /// Finds the first ancestor of the current DependencyObject that matches the specified predicate.
        /// </summary>
        /// <typeparam name="T">The type of ancestor to find.</typeparam>
        /// <param name="child">The current DependencyObject.</param>
        /// <param name="predicate">The predicate to use for matching the ancestor.</param>
        /// <returns>The first ancestor of the current DependencyObject that matches the specified predicate, or null if no such ancestor was found.</returns>
        public static T FindVisualParent<T>(this DependencyObject child, Predicate<T> predicate = null)
            where T : class {
            predicate ??= static _ => true;
            if (child == null) return null;
            if (child is not Visual && child is not Visual3D) return null;
            DependencyObject parentDependencyObject = null;
            try {
                parentDependencyObject = VisualTreeHelper.GetParent(child);
            }
            catch { /**/ }
            if (parentDependencyObject == null) return null;
            if (parentDependencyObject is T parent && predicate(parent)) return parent;
            return parentDependencyObject.FindVisualParent<T>(predicate);
        }

        /// <summary>
        /// Returns all visual children of the specified type, starting with the first child.
        /// </summary>
        /// <typeparam name="T">The type of visual child to retrieve.</typeparam>
        /// <param name="depObj">The parent DependencyObject to search for children.</param>
        /// <returns>All visual children of the specified type.</returns>
        public static IEnumerable<T> FindVisualChildren<T>(this DependencyObject depObj)
            where T : DependencyObject {
            if (depObj != null) {
                for (var i = 0; i < VisualTreeHelper.GetChildrenCount(depObj); i++) {
                    var child = VisualTreeHelper.GetChild(depObj, i);
                    // If the child is of the requested type
                    if (child != null && child is T) {
                        yield return (T)child;
                    }
                    var childOfChild = child.FindVisualChildren<T>();
                    foreach (var childOfChildT in childOfChild) {
                        // recursively drill down the tree
                        yield return childOfChildT;
                    }
                }
            }
        }
        /// <summary>
        /// Searches for an ancestor of the specified type, starting with the specified current element, until the stopAt function returns true.
        /// </summary>
        /// <typeparam name="T">The type of ancestor to search for.</typeparam>
        /// <param name="current">The current element to start the search from.</param>
        /// <param name="stopAt">A function that takes a parent element and returns true if the search should stop, or null if the ancestor search self should stop.</param>
        /// <param name="predicate">An optional function that takes an element of the ancestore type T and returns true if that element matches the search, or null for no additional criteria.</param>
        /// <returns>The first ancestor element of the specified type that matches the criteria, or null if no such element is found.</returns>
        public static T FindAncestor<T>(this DependencyObject current, Func<DependencyObject, bool> stopAt, Func<T, bool> predicate)
            where T : DependencyObject {
            do {
                if (current is T target && (predicate == null || predicate(target))) {
                    return target;
                }
                current = VisualTreeHelper.GetParent(current);
            }
            while (current != null && (stopAt == null || !stopAt(current)));

            return current is T t && (predicate == null || predicate(t)) ? t : null;
        }


        /// <summary>
        /// Adds a child element to a parent element that is of type Panel, Decorator, ContentPresenter, or ContentControl.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="child">The child element to add.</param>
        /// <exception cref="ArgumentException">Thrown if the parent is not a Panel, Decorator, ContentPresenter, or ContentControl.</exception>
        public static void AddChild(this DependencyObject parent, UIElement child) {
            if (parent is Panel panel) {
                panel.Children.Add(child);
                return;
            }
            if (parent is Decorator decorator) {
                if (decorator.Child != child) decorator.Child = child;
                return;
            }
            if (parent is ContentPresenter contentPresenter) {
                if (contentPresenter.Content != child) contentPresenter.Content = child;
                return;
            }
            if (parent is ContentControl contentControl) {
                if (contentControl.Content != child) contentControl.Content = child;
                return;
            }
            throw new ArgumentException($"Parent type is not supported: {parent.GetType()}");
        }

        /// <summary>
        /// Replaces the child element of the parent element with a new child element.
        /// </summary>
        /// <param name="parent">The parent element.</param>
        /// <param name="child">The new child element to replace the existing child.</param>
        public static void ReplaceChild(this DependencyObject parent, FrameworkElement child) {
            child.RemoveFromParent();
            parent.AddChild(child);
        }

        /// <summary>
        /// Removes a child UI element from a parent DependencyObject element.
        /// </summary>
        /// <param name="parent">The parent DependencyObject element.</param>
        /// <param name="child">The child UI element to remove.</param>
        /// <returns>True if the child element was removed successfully, false otherwise.</returns>
        public static bool RemoveChild(this DependencyObject parent, UIElement child) {
            if (parent is Panel panel) {
                panel.Children.Remove(child);
                return true;
            }
            if (parent is Decorator decorator) {
                if (decorator.Child == child) {
                    decorator.Child = null;
                    return true;
                }
                return false;
            }
            if (parent is ContentPresenter contentPresenter) {
                if (contentPresenter.Content == child) {
                    contentPresenter.Content = null;
                    return true;
                }
                return false;
            }
            if (parent is ContentControl contentControl) {
                if (contentControl.Content == child) {
                    contentControl.Content = null;
                    return true;
                }
                return false;
            }
            throw new ArgumentException($"Parent type is not supported: {parent.GetType()}");
        }

        /// <summary>
        /// Finds a child element of a specified type that has a specified name within a parent element.
        /// </summary>
        /// <typeparam name="T">The type of the child element.</typeparam>
        /// <param name="parent">The parent element to search for the child element.</param>
        /// <param name="childName">The name of the child element to find.</param>
        /// <returns>The child element that has the specified type and name, or null if no such element is found.</returns>
        public static T FindChild<T>(this DependencyObject parent, string childName)
           where T : DependencyObject {
            // Confirm parent and childName are valid.
            if (parent == null) return null;

            T foundChild = null;

            var childrenCount = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < childrenCount; i++) {
                var child = VisualTreeHelper.GetChild(parent, i);
                // If the child is not of the request child type child
                if (child is not T childType) {
                    // recursively drill down the tree
                    foundChild = child.FindChild<T>(childName);

                    // If the child is found, break so we do not overwrite the found child. 
                    if (foundChild != null) {
                        break;
                    }
                    continue;
                }
                // If the child's name is set for search
                if (!string.IsNullOrEmpty(childName)) {
                    // if the child's name is of the request name
                    if (child is not FrameworkElement frameworkElement || frameworkElement.Name != childName) {
                        // recursively drill down the tree
                        foundChild = child.FindChild<T>(childName);
                        if (foundChild != null) {
                            break;
                        }
                        continue;
                    }
                    // child element found.
                    foundChild = (T)child;
                    break;
                }
                // child element found.
                foundChild = (T)child;
                break;
            }

            return foundChild;
        }

        /// <summary>
        /// Returns the first child visual element of the specified type, starting from the parent visual element.
        /// </summary>
        /// <typeparam name="T">The type of child visual element to find.</typeparam>
        /// <param name="parent">The parent visual element to search for child visual elements.</param>
        /// <returns>The first child visual element of the specified type, or null if no such element is found.</returns>
        public static T GetVisualChild<T>(Visual parent) where T : Visual {
            T child = default;

            var numVisuals = VisualTreeHelper.GetChildrenCount(parent);
            for (var i = 0; i < numVisuals; i++) {
                var v = (Visual)VisualTreeHelper.GetChild(parent, i);
                child = v as T ?? GetVisualChild<T>(v);
                if (child != null) {
                    break;
                }
            }
            return child;
        }

        /// <summary>
        /// Recursively searches the logical tree upwards for a parent of the specified type
        /// </summary>
        /// <typeparam name="T">The type of parent to search for</typeparam>
        /// <param name="child">Child element</param>
        /// <returns>The first parent of type T in the logical tree, or null if none was found</returns>
        public static T FindParent<T>(this FrameworkElement child) where T : DependencyObject {
            // Get the logical parent
            var parentObject = child.Parent;

            // we’ve reached the end of the tree
            if (parentObject == null) return null;

            // check if the parent matches the type we're looking for
            if (parentObject is T parent) {
                return parent;
            } else {
                return parentObject is not FrameworkElement fel ? null : fel.FindParent<T>();
            }
        }

        /// <summary>
        /// Removes the specified child element from its parent container.
        /// </summary>
        /// <param name="child">The child element to remove.</param>
        /// <returns>True if the child element was removed successfully, false otherwise.</returns>
        public static bool RemoveFromParent(this FrameworkElement child) {
            var parent = child?.Parent;
            return parent != null && parent.RemoveChild(child);
        }


    }
}
