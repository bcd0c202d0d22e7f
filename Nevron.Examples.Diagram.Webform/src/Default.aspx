<%@ Page Language="C#" %>
<%@ Register TagPrefix="uc" TagName="ClassHierarchy" Src="NDiagramClassHierarchyUC.ascx" %>
<html>
<head><title>Diagram class hierarchy</title></head>
<body>
	<form id="Form1" runat="server">
		<uc:ClassHierarchy ID="ClassHierarchy1" runat="server" />
	</form>
</body>
</html>
