/*
 * Gets an access token from the URL in the AccessTokenUrl app setting using a client-credentials
 * request, and parses the JSON reply. It writes the token, its expires_in value and the local
 * fetch time into an ini file through IniHelper, then returns the token. The public TOKEN field is
 * not touched by this method.
 */
using System;
using System.Configuration;
using System.Net;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Reflection;
using log4net;

namespace Tools
{
    public static class BaiduAccessToken
    {
        #region 属性
        private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

        public static string TOKEN = "YOUR_ACCESS_TOKEN";
        #endregion

        #region 方法
        public static string GetAccessToken()
        {
            string ini_file = @"D:\A\baidu.ini";
            // clientId and clientSecret are static fields declared further down; their
            // initializers have already run before this method can be called.
            String url = ConfigurationManager.AppSettings["AccessTokenUrl"] + "?grant_type=client_credentials&client_id=" + clientId + "&client_secret=" + clientSecret;
            WebClient http = new WebClient();
            var content = http.DownloadString(url);
            var json = JObject.Parse(content);

            // A reply without this key makes ToString throw on null. Network and JSON errors also
            // reach the caller.
            string access_token = json["access_token"].ToString();
            string expires_in = json["expires_in"].ToString();
            // The time is written in the current culture's default format.
            string getnow = DateTime.Now.ToString();
            IniHelper.ini_creat(ini_file);
            IniHelper.Ini_Write("baidu", "access_token", access_token, ini_file);
            IniHelper.Ini_Write("baidu", "expires_in", expires_in, ini_file);
            IniHelper.Ini_Write("baidu", "date", getnow, ini_file);
            return access_token;
        }
        private static string clientId = "YOUR_API_KEY";

        private static string clientSecret = "YOUR_SECRET_KEY";
        #endregion
    }
}
