<%@ Page Language="C#" AutoEventWireup="true" Inherits="jalneLor.Web.FrmjalneLor_cysalinPayeeGroupName.Modify" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>付款群組</title>
</head>
<body>
    <form id="form1" runat="server">
        <asp:FormView ID="FormView1" runat="server">
            <ItemTemplate>
                群組編號 <asp:TextBox ID="cysalinPayeeGroupNo" runat="server" Text='<%# Eval("cysalinPayeeGroupNo") %>' /><br />
                群組名稱 <asp:TextBox ID="cysalinPayeeGroupName" runat="server" Text='<%# Eval("cysalinPayeeGroupName") %>' /><br />
                建立日期 <asp:TextBox ID="CreateDate" runat="server" Text='<%# Eval("CreateDate") %>' /><br />
                停用 <asp:TextBox ID="StopFlag" runat="server" Text='<%# Eval("StopFlag") %>' /><br />
                停用日期 <asp:TextBox ID="StopDate" runat="server" Text='<%# Eval("StopDate") %>' />
            </ItemTemplate>
        </asp:FormView>
        <asp:Panel ID="Panel1" runat="server">
            <asp:Button ID="btnSave" runat="server" Text="儲存" OnClick="btnSave_Click" />
            <asp:Button ID="btnDelete" runat="server" Text="刪除" OnClick="btnDel_Click" />
            <asp:Button ID="btnClose" runat="server" Text="關閉" OnClientClick="parent.MyLibraryJs.JqPluginExt.fnKendoWindowClose(); return false;" />
        </asp:Panel>
    </form>
</body>
</html>
