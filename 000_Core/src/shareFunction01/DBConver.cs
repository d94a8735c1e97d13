using System;

namespace shareFunction01
{
    public static class DBConver
    {
        /// <summary>
        /// A stored value as a number, 0 when it is null, DBNull or not a number.
        /// </summary>
        public static int ToInt(object pValue)
        {
            int value;
            return pValue == null || pValue == DBNull.Value || !int.TryParse(pValue.ToString(), out value) ? 0 : value;
        }
    }
}
