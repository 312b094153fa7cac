<%@ Page Language="C#" Inherits="manage_GuestBook_BkAlter" ValidateRequest="false" %>
<!DOCTYPE html>
<html>
<head runat="server">
    <meta charset="utf-8" />
    <title>修改词条</title>
</head>
<body>
    <form id="form1" runat="server">
    <div style="<%=getstyle() %>">欢迎您，<asp:Label ID="user" runat="server" /></div>
    <div style="<%=getstyles() %>"><a href="/User/Login.aspx">登录</a></div>
    <div>
        <asp:TextBox ID="txtAsk" runat="server" />
        <asp:Button ID="btnEnter" runat="server" Text="进入词条" OnClick="btnEnter_Click" />
        <asp:Button ID="btnSearch" runat="server" Text="搜索词条" OnClick="btnSearch_Click" />
    </div>
    <h1><asp:Label ID="lblTittle" runat="server" /></h1>
    <div style="<%=getstyle() %>"><asp:LinkButton ID="lbt_Save" runat="server" Text="保存" OnClick="lbt_Save_Click" /></div>
    <div id="EditorHolder" runat="server">
        <asp:TextBox ID="code" runat="server" TextMode="MultiLine" Rows="15" Columns="80" />
    </div>
    <p>参考资料：<asp:TextBox ID="txtReference" runat="server" /></p>
    <p>开放分类：<asp:TextBox ID="txtBtype" runat="server" /></p>
    <p>扩展阅读：<asp:TextBox ID="txtExtend" runat="server" /></p>
    <p>修改原因：<asp:TextBox ID="txtWhy" runat="server" /></p>
    <p>补充说明：<asp:TextBox ID="txtSupplyment" runat="server" /></p>
    <asp:Button ID="btnSubmit" runat="server" Text="提交" OnClick="btnSubmit_Click" />
    </form>
</body>
</html>
