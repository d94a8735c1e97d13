/*
 * Shows a paged, searchable list of payee group names in GridView1, where each row has a link that
 * reloads the page with that row marked as selected. Page_Load rebuilds PageBar from the pageIndex
 * and selectedIndex query values. On a first request it also either restores the saved search
 * criteria into pnlSearch or clears them. Button handlers run after that. Page_PreRender then
 * calls ReLoad, which saves the panel's criteria to Session and asks the service for one page plus
 * the total count, and BindShowData binds that page and writes the paging numbers onto
 * divPagination. Because loading happens in PreRender, a search button only has to reset the
 * indexes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Web.UI.WebControls;

using Unity;
using MyLibrary;
using Core.BaseForm;
using jalneLor.Web.ViewModels.FrmjalneLor_cysalinPayeeGroupName;
using jalneLor.Interface.Service;
using jalneLor.Domain;
using jalneLor.Domain.DTOs;
using System.Transactions;
using Core.Model;
using shareFunction01;

namespace jalneLor.Web.FrmjalneLor_cysalinPayeeGroupName
{
    public partial class Default : basePage
    {
        #region Services
        /// <summary>
        /// Filled by Unity property injection; ReLoad calls it on every request, postbacks
        /// included.
        /// </summary>
        [Dependency]
        public ItsbPayeeGroupNameService _cysalinPayeeGroupNameService { get; set; }
        #endregion Services

        #region Properties
        public cysalinPayeeGroupNameDTO Keys
        {
            get { return ViewState["Keys"] != null ? ViewState["Keys"] as cysalinPayeeGroupNameDTO : null; }
            set { ViewState["Keys"] = value; }
        }
        public string Mod
        {
            get { return ViewState["Mod"] != null ? ViewState["Mod"] as string : null; }
            set { ViewState["Mod"] = value; }
        }
        private IEnumerable<cysalinPayeeGroupNameDTO> _cysalinPayeeGroupName;

        /// <summary>
        /// Kept in Session, not ViewState, so the criteria survive when a selection or paging link
        /// opens the page as a new GET request; returns null until something is stored.
        /// </summary>
        private Dictionary<string, string> SearchValue
        {
            get { return Session["SearchValue"] != null ? (Dictionary<string, string>)Session["SearchValue"] : null; }
            set { Session["SearchValue"] = value; }
        }
        public DefaultPageSettingViewModel PageSetting { get; set; }
        /// <summary>
        /// Read from Session on every access and passed as a string to GetSearchData in ReLoad and
        /// btnSearch_Click.
        /// </summary>
        private int Year { get { return DBConver.ToInt(Session["default_Year"]); } set { Session["default_Year"] = value; } }

        /// <summary>
        /// Not persisted: Page_Load builds it again on every request from the query string and
        /// PageSetting.PageSize.
        /// </summary>
        private PageBar PageBar { get; set; }

        private bool isRefresh { get; set; }
        #endregion Properties
        /// <summary>
        /// PreRender
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }

            // Runs on every request after the button handlers, so a reset PageIndex from
            // btnSearch_Click or panel fields emptied by btnSearchClear_Click take effect in this
            // same response.
            ReLoad();//載入資料 for DropdownList 或一般非PostBack的狀況用
            BindShowData();
        }
        /// <summary>
        /// 載入頁面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            //PageSetting相關設定初始化
            if (PageSetting == null)
            {
                // For an ASPX page the runtime class derives from the code-behind class, so
                // BaseType.Name is the code-behind name used to look up the settings.
                PageSetting = WebPage.GetPageSettingsByModel<DefaultPageSettingViewModel>(this.GetType().BaseType.Name);
            }

            //PageBar相關基本資料
            PageBar = new PageBar()
            {
                PageSize = PageSetting.PageSize,
                PageIndex = QueryString.GetValue("pageIndex", true).GetInt(),
                ItemsCount = 0,

                SelectedIndex = QueryString.GetValue("selectedIndex", true).GetInt(),
            };

            if (!IsPostBack)
            {
                // A query carrying selectedIndex, WIN or pageindex means the user came through one
                // of this list's own links, so the saved criteria are written back into the search
                // controls; only the pageindex check ignores case.
                if (Request.Url.Query.IndexOf("selectedIndex") > -1 || Request.Url.Query.IndexOf("WIN") > -1 ||
                    Request.Url.Query.ToLower().IndexOf("pageindex") > -1)
                    shareFunction01.DataFunc.SetSearchValue(SearchValue, pnlSearch.Controls, 3);
                else
                {
                    // Otherwise, saved criteria are cleared when PageIndex is 0 and restored in
                    // every other case.
                    if ((SearchValue != null && SearchValue.Count > 0 && PageBar.PageIndex == 0))
                        SearchValue.Clear();
                    else
                        shareFunction01.DataFunc.SetSearchValue(SearchValue, pnlSearch.Controls, 3);
                }
            }
        }
        #region DataAccessFunctions
        public void ReLoad(bool isResetIndex = false)
        {
            var itemsCount = 0;

            // Overwrites the Session criteria with the panel's current values, so the saved search
            // always matches what was used for the grid.
            SearchValue = shareFunction01.DataFunc.GetSearchData(pnlSearch, Year.ToString());
            // Only the requested page is returned, and the total match count comes back through
            // itemsCount for the pager.
            _cysalinPayeeGroupName = _cysalinPayeeGroupNameService.SelectDataWithSearchByPage(SearchValue, null, PageBar.PageIndex, PageBar.PageSize, out itemsCount);
            PageBar.ItemsCount = itemsCount;
        }

        #endregion DataAccessFunctions

        #region UIFunctions

        private void BindShowData()
        {
            // The descending sort reorders only the rows of the current page; it does not change
            // which records the service put on that page.
            var dataBinding = _cysalinPayeeGroupName.OrderByDescending(data=>data.cysalinPayeeGroupNo);

            GridView1.DataSource = dataBinding;
            GridView1.DataBind();

            // The paging numbers are rendered as HTML attributes on the pagination panel, where
            // markup or script can read them.
            divPagination.Attributes.Add("PageIndex", PageBar.PageIndex.ToString());
            divPagination.Attributes.Add("PageSize", PageBar.PageSize.ToString());
            divPagination.Attributes.Add("ItemsCount", PageBar.ItemsCount.ToString());
            divPagination.Attributes.Add("SelectedIndex", PageBar.SelectedIndex.ToString());
        }

        protected void GridView1_RowDataBound(object sender, GridViewRowEventArgs e)
        {
            var row = e.Row;
            var data = row.DataItem as cysalinPayeeGroupNameDTO;

            // Only data rows get a link and tooltip, and only when the current page returned any
            // records.
            if ((row.RowType == DataControlRowType.DataRow) && (_cysalinPayeeGroupName != null && _cysalinPayeeGroupName.Count() > 0))
            {
                //設定listview資料選取狀態
                if ((row.RowState & DataControlRowState.Selected) == DataControlRowState.Selected)
                    MyLibrary.WebControlExt.SetControlValue(row, "hlkSelect", "V");


                // The decoded current URL is the base for each row's selection link, so the
                // search, paging and other query values are kept.
                string gotoPage = Server.HtmlDecode(Server.UrlDecode(Request.RawUrl));
                string target = "";

                
                HyperLink select = row.FindControl("hlkSelect") as HyperLink;
                if (select != null)
                {
                    // Worked example: for "Default.aspx?pageIndex=2&selectedIndex=1&WIN=0" and row
                    // 4, "&WIN=0" is removed and the value is replaced, giving
                    // "Default.aspx?pageIndex=2&selectedIndex=4"; this match is case-sensitive.
                    System.Text.RegularExpressions.Regex r = new System.Text.RegularExpressions.Regex("selectedIndex=\\d*");
                    if (r.IsMatch(gotoPage))
                    {
                        target = r.Replace(gotoPage.Replace("&WIN=0", ""), "selectedIndex=" + e.Row.RowIndex);
                    }
                    else
                    {
                        // With no selectedIndex present, the value is appended, using "&" when the
                        // URL already has a query string and "?" otherwise.
                        string page = gotoPage.Replace("&WIN=0", "");
                        var separator = (gotoPage.IndexOf("?") > -1) ? "&" : "?";
                        string targetRow = String.Format("selectedIndex={0}", row.RowIndex);
                        target = page + separator + targetRow;
                    }

                    //200127 搜尋輸入條件後click返回按鈕會把pageindex帶回原本的頁面
                    if (PageBar.PageIndex == 0)
                    {
                        // After a new search the page index is reset to 0 in the link too, so
                        // going back does not open a stale page.
                        System.Text.RegularExpressions.Regex r2 = new System.Text.RegularExpressions.Regex("pageIndex=\\d*");
                        if (r2.IsMatch(target))
                            target = r2.Replace(target, "pageIndex=0");
                    }

                    // The URL was decoded above; the link encodes it when it is rendered.
                    select.NavigateUrl = target;
                }
                //設定listview資料選取狀態
                if (PageBar.SelectedIndex == row.RowIndex)
                    select.Text = "V";

                // The row's tooltip is the record's cysalinPayeeGroupNo.
                row.SetControlToolTip(data.cysalinPayeeGroupNo);
            }
        }
        #endregion UIFunctions

        #region UIEvents

        #region Button
        /// <summary>
        /// Does not query by itself: it stores the criteria and moves to the first page and first
        /// row, and ReLoad in PreRender fetches the results.
        /// </summary>
        protected void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                SearchValue = shareFunction01.DataFunc.GetSearchData(pnlSearch, Year.ToString());
                PageBar.PageIndex = 0;
                PageBar.SelectedIndex = 0;

            }
            catch (Exception ex)
            {
                // When there is an inner exception, only its message is shown, not the outer one.
                string errorSting = "資料查詢發生錯誤！" + Environment.NewLine;
                if (ex.InnerException != null)
                {
                    ex = ex.InnerException;
                    errorSting += ex.Message.ToErrorMsg();
                }
                else
                    errorSting += ex.Message.ToErrorMsg();
                MyLibrary.JavaScriptExt.Alert(errorSting);
            }
        }

        /// <summary>
        /// Only empties the search controls; the following ReLoad then saves and searches with the
        /// empty criteria.
        /// </summary>
        protected void btnSearchClear_Click(object sender, EventArgs e)
        {
            shareFunction01.DataFunc.ClearCtrlsData(pnlSearch.Controls);
        }
        #endregion Button
        #endregion UIEvents
    }
}
