<%@ Application Inherits="Lanravia.GlobalHelper" Language="C#" %>
