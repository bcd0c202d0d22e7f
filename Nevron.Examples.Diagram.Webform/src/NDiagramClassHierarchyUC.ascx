<%@ Control Language="C#" AutoEventWireup="false" Inherits="Nevron.Examples.Diagram.Webform.NDiagramClassHierarchyUC" %>
<%@ Register TagPrefix="ndv" Namespace="Nevron.Diagram.WebForm" Assembly="Nevron.Diagram.WebForm" %>
<p>
	<asp:Label ID="Label1" runat="server" Text="Hierarchy:" />
	<asp:DropDownList ID="RootTypeTypeDropDownList" runat="server" AutoPostBack="true" />
	<asp:Label ID="Label2" runat="server" Text="Root type:" />
	<asp:DropDownList ID="RootTypesDropDownList" runat="server" AutoPostBack="true" />
</p>
<p>
	<asp:CheckBox ID="ShowCompleteHierarchyCheckBox" runat="server" Text="Show complete hierarchy" AutoPostBack="true" />
	<asp:CheckBox ID="ShowAsLeftToRightTreeCheckBox" runat="server" Text="Show as left-to-right tree" AutoPostBack="true" />
</p>
<asp:Panel ID="Panel1" runat="server">
	<ndv:NDrawingView ID="NDrawingView1" runat="server" />
</asp:Panel>
