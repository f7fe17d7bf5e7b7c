<%@ Application Inherits="Configuracoes.Global" Language="C#" %>
