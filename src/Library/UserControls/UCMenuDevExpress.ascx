<%@ Control Language="C#" Inherits="Configuracoes.Library.UserControls.UCMenuDevExpress" %>
<dx:ASPxMenu ID="ASPxMenu1" runat="server" OnItemClick="ASPxMenu1_ItemClick" />
