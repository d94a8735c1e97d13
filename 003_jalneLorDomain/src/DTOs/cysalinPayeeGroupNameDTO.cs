using System;

namespace jalneLor.Domain.DTOs
{
    /// <summary>
    /// Same members, names and types as cysalinPayeeGroupNameX; keep both classes in step when adding
    /// or renaming fields.
    /// </summary>
    [Serializable]
    public class cysalinPayeeGroupNameDTO
    {
        public string cysalinPayeeGroupNo { get; set; }
        public string cysalinPayeeGroupName { get; set; }
        public DateTime? CreateDate { get; set; }
        public string StopFlag { get; set; }
        public DateTime? StopDate { get; set; }
    }
}
