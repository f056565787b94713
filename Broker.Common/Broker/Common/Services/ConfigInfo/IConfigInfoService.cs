/*
 * Gets, sets and saves System.Configuration sections by name; Set accepts a nullable section
 * value.
 */
namespace Broker.Common.Services.ConfigInfo {
    using System.Configuration;

    using Broker.Common.Types;

    public interface IConfigInfoService {
        T Get<T>(string key) where T : ConfigurationSection;
        void Set<T>(string sectionName, T? newValue) where T : ConfigurationSection;
        void Save(string sectionName);
    }
}
