using System.Web.Script.Serialization;

namespace MyLibrary.Plugin
{
    public static class SerializeExt
    {
        /// <summary>
        /// An object from its JSON text, as the list page writes it into the Keys query string.
        /// </summary>
        public static T GetDeserializeData<T>(this string pJson)
        {
            return new JavaScriptSerializer().Deserialize<T>(pJson);
        }
    }
}
