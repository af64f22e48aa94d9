<%@ WebService Language="C#" Class="UpdateServer.UpdateService, UpdateServer" %>
