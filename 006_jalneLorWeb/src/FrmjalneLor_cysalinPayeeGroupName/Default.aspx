<%@ Page Language="C#" AutoEventWireup="true" Inherits="jalneLor.Web.FrmjalneLor_cysalinPayeeGroupName.Default" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>付款群組</title>
    <script src="../Scripts/MyLibraryJs.js"></script>
    <script>
        function openModify(status, no) {
            var keys = no === undefined ? "" : "&Keys=" + encodeURIComponent(JSON.stringify({ cysalinPayeeGroupNo: no }));
            return MyLibraryJs.JqPluginExt.fnKendoWindowOpen("Modify.aspx?formStatus=" + status + keys);
        }
    </script>
</head>
<body>
    <form id="form1" runat="server">
        <asp:Panel ID="pnlSearch" runat="server">
            <asp:Label ID="lbltsbPayeeGroupName" runat="server" AssociatedControlID="qrytsbPayeeGroupName" Text="群組名稱" />
            <asp:TextBox ID="qrytsbPayeeGroupName" runat="server" />
            <asp:Button ID="btnSearch" runat="server" Text="查詢" OnClick="btnSearch_Click" />
            <asp:Button ID="btnSearchClear" runat="server" Text="清除" OnClick="btnSearchClear_Click" />
            <a href="#" onclick="return openModify('New')">新增</a>
        </asp:Panel>
        <input type="hidden" id="hdfMenuID" runat="server" />
        <asp:ScriptManager ID="ScriptManager1" runat="server" />
        <asp:UpdatePanel ID="UpdatePanel1" runat="server">
            <ContentTemplate>
                <asp:GridView ID="GridView1" runat="server" AutoGenerateColumns="false" OnRowDataBound="GridView1_RowDataBound">
                    <Columns>
                        <asp:TemplateField>
                            <ItemTemplate>
                                <asp:HyperLink ID="hlkSelect" runat="server" Text="選" />
                                <a href="#" onclick="return openModify('Edit', '<%# Eval("cysalinPayeeGroupNo") %>')">編輯</a>
                                <a href="#" onclick="return openModify('Update&formStatus1=Delete', '<%# Eval("cysalinPayeeGroupNo") %>')">刪除</a>
                            </ItemTemplate>
                        </asp:TemplateField>
                        <asp:BoundField DataField="cysalinPayeeGroupNo" HeaderText="群組編號" />
                        <asp:BoundField DataField="cysalinPayeeGroupName" HeaderText="群組名稱" />
                        <asp:BoundField DataField="CreateDate" HeaderText="建立日期" />
                        <asp:BoundField DataField="StopFlag" HeaderText="停用" />
                        <asp:BoundField DataField="StopDate" HeaderText="停用日期" />
                    </Columns>
                </asp:GridView>
                <asp:Panel ID="divPagination" runat="server" />
            </ContentTemplate>
        </asp:UpdatePanel>
    </form>
    <script>MyLibraryJs.JqPluginExt.fnPagination(document.getElementById("divPagination"));</script>
</body>
</html>
