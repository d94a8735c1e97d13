/*
 * Holds one payee group's number, name, creation date and stop status as settable, serializable
 * properties.
 */
using System;
using jalneLor.Domain.DTOs;

namespace jalneLor.Domain
{
    [Serializable]
    public class cysalinPayeeGroupNameX
    {
        public string cysalinPayeeGroupNo { get; set; }
        public string cysalinPayeeGroupName { get; set; }
        /// <summary>
        /// Both dates are nullable, so an unset date stays null rather than a default DateTime.
        /// </summary>
        public DateTime? CreateDate { get; set; }
        public string StopFlag { get; set; }
        public DateTime? StopDate { get; set; }
    }
}
