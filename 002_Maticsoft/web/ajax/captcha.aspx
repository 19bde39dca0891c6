<%@ Page Language="C#" AutoEventWireup="false" Inherits="Maticsoft.Web.components.Captcha.CaptchaImage" %>
