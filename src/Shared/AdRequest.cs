/*
 * Holds the state of an ad download and a version check, both run as asynchronous HTTP requests.
 * AfterRequest reads the whole response body, picks one ad entry at random and keeps its click
 * URL. It then sets the static IsResponseCome, so code that polls the flag sees completion even
 * when the request fails. AfterRequestVersion reads a version number from the body and raises
 * ScreenManager.isNewVersionAvailable when that number is higher than ScreenManager.GameVersion.
 * Both callbacks end the request held in the request field, so the call that begins a request must
 * store it there first.
 */
using System;
using System.IO;
using System.Net;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;
using System.Net.NetworkInformation;
using System.Net.Sockets;


namespace Shared
{   
    public class AdRequest
    {
        private static string IPadress = "";
        private HttpWebRequest request;
        private WebResponse response;
        private int adProviderCount;
        private bool getIp;
        string clickURL = "";       
        private ScreenManager screenManager;
        /// <summary>
        /// Static, so every instance shares one flag, and each constructor resets it to false.
        /// </summary>
        public static bool IsResponseCome;
        bool UrlAvailable;        
        /// <summary>
        /// Static and overwritten by each constructor; GetUserAgentStringCustom returns whichever
        /// value was set last.
        /// </summary>
        public static string UserAgent = string.Empty;

        static object uniqueId;
        private string DeviceManufacture;
        private string OperatingSystem;
        private string DeviceName;
        string Url;


        /// <summary>
        /// Static, so the last response body read by either callback is shared by all instances.
        /// </summary>
        static string resultString;
        Texture2D adImage;

        private static Version TargetedVersion781 = new Version(7, 10, 8858);
        private static Version TargetedVersion782 = new Version(8, 0, 9903);
        private static Version TargetedVersion81 = new Version(8, 10, 12397);
        private static byte[] result = null;

        public AdRequest( ScreenManager _screenManager, string _userAgent)
        {
            screenManager = _screenManager;
            IsResponseCome = false;
            adProviderCount = 0;
            UserAgent = _userAgent; 
        }
        public string CLickURL
        {
            get
            {
                return clickURL;
            }
        }
        /// <summary>
        /// Returns screenManager.blank while adImage is null, so callers get the blank texture
        /// instead of a null field.
        /// </summary>
        public Texture2D Adimage
        {
            get
            {
                if (adImage != null)
                    return adImage;
                else
                    return screenManager.blank;
            }
        }

        bool CheckForVersion;
        public void RequestAd()
        {
        }

        private void AfterRequest(IAsyncResult result)
        {
            // Any failure, including a body that GetImageAndURL cannot split, is caught here and
            // leaves clickURL unchanged.
            try
            {
                response = request.EndGetResponse(result);
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    resultString = reader.ReadToEnd();//readbe part o data that we want 
                    GetImageAndURL(resultString);//Separate image and URL                  
                }
            }
            catch (Exception)
            {
               
            }
            finally 
            {               
                // Set once the response is read, and also when the request fails.
                IsResponseCome = true;

            }
        }

        private void AfterRequestVersion(IAsyncResult result)
        {
            // There is no finally here, so IsResponseCome is not set by this callback. A
            // non-numeric first field makes Convert.ToInt32 throw, which leaves CheckForVersion
            // unset.
            try
            {
                response = request.EndGetResponse(result);
                using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                {
                    resultString = reader.ReadToEnd();//readbe part o data that we want 

                    // The first '#'-separated field is the remote version: with a body "12#..."
                    // and GameVersion 11, a newer version is flagged.
                    string[] strAdData = resultString.Split('#');
                    if (strAdData.Length > 0)
                    {
                        if (Convert.ToInt32(strAdData[0]) > ScreenManager.GameVersion)
                            ScreenManager.isNewVersionAvailable = true;
                    }
                    CheckForVersion = true;
                    if(ScreenManager.isNewVersionAvailable)
                    {
                        NewVersionPopUp();
                    }
                    
                }
            }
            catch (Exception)
            {
                
            }
        }

       

        void NewVersionPopUp()
        {
        }
        
        /// <summary>
        /// The body holds ad entries separated by '~', each with fields separated by '#', and field
        /// 1 is the click URL. For "p#q~r#s", Next(0, 2) returns 0 or 1 because the upper bound is
        /// exclusive; picking 1 gives "r#s" and clickURL "s". An entry without '#' throws
        /// IndexOutOfRangeException, which AfterRequest catches.
        /// </summary>
        private void GetImageAndURL( string resultString)
        {
            if (resultString != null && resultString != "")
            {
                string[] strArrayData = resultString.Split('~');
                string[] strAdData = strArrayData[MainPage.ran.Next(0,strArrayData.Length)].Split('#');
                clickURL = strAdData[1];

                try
                {
                    UrlAvailable = true;
                }
                catch (Exception)
                {
                   
                }
            }
        }

        /// <summary>
        /// Resets the static result field to null and returns it.
        /// </summary>
        public static byte[] GetDeviceUniqueID()
        {
            result = null;

            return result;
        }

        public string GetUserAgentStringCustom()
        {
            return UserAgent;
        }


    }
}
