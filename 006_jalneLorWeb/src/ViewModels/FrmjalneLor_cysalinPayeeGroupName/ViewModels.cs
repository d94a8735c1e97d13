/*
 * Holds the page settings that Default and Modify load by page name; these types are serializable
 * so they can be kept in ViewState.
 */
using System;

namespace jalneLor.Web.ViewModels.FrmjalneLor_cysalinPayeeGroupName
{
    [Serializable]
    public class DefaultPageSettingViewModel
    {
        public DefaultPageSettingViewModel()
        {
            // Default page size is 10 rows when the loaded settings do not set another value.
            PageSize = 10;
        }

        public int PageSize { get; set; }
    }

    [Serializable]
    public class ModifyPageSettingViewModel
    {
        public ModifyPageSettingViewModel()
        {
        }
    }

    [Serializable]
    public class ViewPageSettingViewModel
    {
        public ViewPageSettingViewModel()
        {
        }
    }

}
