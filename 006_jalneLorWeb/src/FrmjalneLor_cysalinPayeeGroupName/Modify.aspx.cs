/*
 * Shows one payee group name record in FormView1 and lets the user add, edit, view or delete it,
 * depending on FormStatus and the formStatus1 query value. On the first request, InitAllKeys reads
 * the record key from the "Keys" query value into ViewState. Page_PreRender then loads either a
 * blank DTO or the stored record into the form. On every request, PreRender sets which controls
 * are editable and which of Save or Delete is visible. Save and delete run inside a
 * TransactionScope, and on success a startup script alerts the user, reloads the parent page and
 * closes the hosting window.
 */
using System;
using System.Linq;
using System.Collections.Generic;

using Unity;
using MyLibrary;
using MyLibrary.Plugin;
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
    public partial class Modify : basePage
    {
        #region Services
        /// <summary>
        /// Filled by Unity property injection and used for loading, saving and deleting.
        /// </summary>
        [Dependency]
        public ItsbPayeeGroupNameService _cysalinPayeeGroupNameService { get; set; }
        #endregion Services
        #region Properties
        /// <summary>
        /// Keys is used to load the record; KeysOld keeps the key as it was opened and is what
        /// EditData and DeleteDataByKeys receive.
        /// </summary>
        public cysalinPayeeGroupNameX Keys
        {
            get { return ViewState["Keys"] != null ? ViewState["Keys"] as cysalinPayeeGroupNameX : null; }
            set { ViewState["Keys"] = value; }
        }
        public cysalinPayeeGroupNameX KeysOld
        {
            get { return ViewState["KeysOld"] != null ? ViewState["KeysOld"] as cysalinPayeeGroupNameX : null; }
            set { ViewState["KeysOld"] = value; }
        }
        /// <summary>
        /// Held in ViewState, so Page_Load fetches it only when the page is first requested.
        /// </summary>
        public ModifyPageSettingViewModel PageSetting
        {
            get { return ViewState["PageSetting"] != null ? ViewState["PageSetting"] as ModifyPageSettingViewModel : null; }
            set { ViewState["PageSetting"] = value; }
        }
        /// <summary>
        /// Set only by ReLoad for the current request; nothing keeps it across postbacks.
        /// </summary>
        private cysalinPayeeGroupNameDTO _cysalinPayeeGroupName;

        //處理作業年度
        public int default_Year = 0;
        protected void Page_PreInit(object sender, EventArgs e)
        {
            try
            {
                // A missing or non-numeric Session value throws, the exception is swallowed, and
                // default_Year stays 0.
                default_Year = int.Parse(Session["default_Year"].ToString());
            }
            catch { }
        }

        #endregion
        /// <summary>
        /// 載入頁面
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_Load(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {

            }

            // Must run before PreRender, because ActionForEdit reads Keys and the button handlers
            // read KeysOld.
            InitAllKeys();//初始化骨幹Keys;

            //PageSetting相關設定初始化
            if (PageSetting == null)
            {
                PageSetting = WebPage.GetPageSettingsByModel<ModifyPageSettingViewModel>(this.GetType().BaseType.Name);
            }

            // Read again on every request, so SetControlsVisible sees the value on postbacks too;
            // only "Delete" is checked.
            sFormStatus1 = Request.QueryString["formStatus1"];
        }

        private string sFormStatus1 = "";

        /// <summary>
        /// PreRender
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        protected void Page_PreRender(object sender, EventArgs e)
        {
            if (!IsPostBack)
            {
                // Edit and Update load the stored record; any other status starts from a blank
                // record. On postbacks nothing is reloaded and the form keeps the state it posted.
                if (FormStatus == PageFormStatus.Edit || FormStatus == PageFormStatus.Update)
                {
                    //編輯作業
                    ActionForEdit();
                }
                else
                {
                    //新增作業
                    ActionForNew();
                }
            }

            // Fields are editable only in Edit or New, so Update and every other status show the
            // record read-only.
            SetControlsEnable(FormStatus == PageFormStatus.Edit || FormStatus == PageFormStatus.New);
            SetControlsVisible();
        }

        #region DataAccessFunctions

        private void InitAllKeys()
        {
            // After these lines both key objects are non-null, even when no "Keys" query value is
            // given.
            Keys = Keys != null ? Keys : new cysalinPayeeGroupNameX();
            KeysOld = KeysOld != null ? KeysOld : new cysalinPayeeGroupNameX();

            if (!IsPostBack)
            {
                string keysQuery = QueryString.GetValue("Keys", true);
                if (!string.IsNullOrEmpty(keysQuery))
                {
                    Keys = keysQuery.GetDeserializeData<cysalinPayeeGroupNameX>();
                    // Deserialized a second time rather than assigned from Keys, so the two
                    // properties do not share one object.
                    KeysOld = keysQuery.GetDeserializeData<cysalinPayeeGroupNameX>();
                }
            }
        }
        public void ActionForNew()
        {
            this.ReLoad();
        }

        public void ActionForEdit()
        {
            this.ReLoad(Keys);
        }

        /// <summary>
        /// With no key a new blank DTO is bound. Otherwise the first record the service returns for
        /// cysalinPayeeGroupNo is bound, or null if none is found.
        /// </summary>
        public void ReLoad(cysalinPayeeGroupNameX pKeys = null)
        {
            if (pKeys == null)
            {
                _cysalinPayeeGroupName = new cysalinPayeeGroupNameDTO();
            }
            else
            {
                _cysalinPayeeGroupName = (from data in _cysalinPayeeGroupNameService.SelectDataByKeys(pKeys.cysalinPayeeGroupNo)
                                    select data).FirstOrDefault();
            }

            // FormView needs an enumerable source, so the single record is wrapped in a one-item
            // list.
            FormView1.DataSource = new List<cysalinPayeeGroupNameDTO>() { _cysalinPayeeGroupName };
            FormView1.DataBind();
        }

        public cysalinPayeeGroupNameDTO GetData()
        {
            cysalinPayeeGroupNameDTO data = new cysalinPayeeGroupNameDTO();
            // Field values are copied from the form's controls into a new DTO, not into the one
            // loaded by ReLoad.
            FormView1.GetControlsValue(data);

            // Only new records get CreateDate set to now and StopFlag "0"; in Edit mode these keep
            // whatever the form controls supplied.
            if (FormStatus == PageFormStatus.New)
            {
                data.CreateDate = DateTime.Now;
                data.StopFlag = "0";
            }
            else if (FormStatus == PageFormStatus.Edit)
            {

            }

            return data;
        }

        /// <summary>
        /// Wraps the single form record in a list, which is the form NewData and EditData take.
        /// </summary>
        public List<cysalinPayeeGroupNameDTO> GetDataS()
        {
            List<cysalinPayeeGroupNameDTO> datas = new List<cysalinPayeeGroupNameDTO>();
            datas.Add(GetData());
            return datas;
        }

        #endregion DataAccessFunctions

        #region UIFunctions

        private void SetControlsEnable(bool isEnable)
        {
            FormView1.SetControlsEnable(isEnable);
        }

        private void SetControlsVisible()
        {
            // Edit and New show only Save. Other statuses show only Delete when formStatus1 is
            // "Delete", and otherwise show neither button.
            if (FormStatus == PageFormStatus.Edit || FormStatus == PageFormStatus.New)
            {
                Panel1.SetControlVisible("btnSave", true);
                Panel1.SetControlVisible("btnDelete", false);
            }
            else
            {

                if (sFormStatus1 == "Delete")
                {
                    Panel1.SetControlVisible("btnDelete", true);
                    Panel1.SetControlVisible("btnSave", false);
                }
                else
                {
                    Panel1.SetControlVisible("btnDelete", false);
                    Panel1.SetControlVisible("btnSave", false);
                }
                
            }
        }

        #endregion UIFunctions

        #region UIEvents

        #region Button

        protected void btnSave_Click(object sender, EventArgs e)
        {
            // If an exception stops the code before Complete, disposing the scope rolls back the
            // ambient transaction.
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    var entitys = GetDataS();

                    // Only New and Edit call the service; any other status skips straight to
                    // Complete.
                    if (FormStatus == PageFormStatus.New)
                        _cysalinPayeeGroupNameService.NewData(entitys);
                    else if (FormStatus == PageFormStatus.Edit)
                        _cysalinPayeeGroupNameService.EditData(entitys, KeysOld.cysalinPayeeGroupNo);

                    scope.Complete();

                    // The 50 ms delay runs the alert, parent reload and window close after the
                    // page has finished its current response.
                    string saveCompletedScript = @"
setTimeout(function(){
    alert('資料更新成功！');
    parent.location.href = parent.location.href;
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";
                    JavaScriptExt.RegisterStartupJS("save", saveCompletedScript);
                }
                catch (Exception ex)
                {
                    string errorSting = "資料儲存發生錯誤！" + Environment.NewLine;
                    if (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                        errorSting += ex.Message.ToErrorMsg();
                    }
                    else
                        errorSting += ex.Message.ToErrorMsg();
                    JavaScriptExt.Alert(errorSting);
                }
            }
        }

        protected void btnDel_Click(object sender, EventArgs e)
        {
            using (TransactionScope scope = new TransactionScope())
            {
                try
                {
                    // Deletes by the key the page was opened with, not by any value in the form.
                    _cysalinPayeeGroupNameService.DeleteDataByKeys(KeysOld.cysalinPayeeGroupNo);

                    string deleteCompletedScript = @"
setTimeout(function(){
    alert('刪除成功！');
    parent.location.href = parent.location.href;
    parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose();
}, 50);
";
                    JavaScriptExt.RegisterStartupJS("delete", deleteCompletedScript);
                    
                    scope.Complete();
                }
                catch (Exception ex)
                {
                    // Same message shape as save: when an inner exception exists, only its message
                    // is appended.
                    string errorSting = "資料刪除發生錯誤！" + Environment.NewLine;
                    if (ex.InnerException != null)
                    {
                        ex = ex.InnerException;
                        errorSting += ex.Message.ToErrorMsg();
                    }
                    else
                        errorSting += ex.Message.ToErrorMsg();

                    JavaScriptExt.Alert(errorSting);
                }
            }
        }
        #endregion Button
        #endregion UIEvents
    }
}
