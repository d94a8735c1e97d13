using System;
using System.Configuration;

namespace MyLibrary
{
    public static class WebPage
    {
        /// <summary>
        /// A page's stored settings: each property of T is read from the appSetting
        /// "page name.property name"; a property with no stored value keeps the model's default.
        /// </summary>
        public static T GetPageSettingsByModel<T>(string pPageName) where T : new()
        {
            T settings = new T();
            foreach (var property in typeof(T).GetProperties())
            {
                string value = ConfigurationManager.AppSettings[pPageName + "." + property.Name];
                if (value != null)
                    property.SetValue(settings, Convert.ChangeType(value, property.PropertyType));
            }
            return settings;
        }
    }
}
