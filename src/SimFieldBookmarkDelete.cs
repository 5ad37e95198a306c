/*
 * Deletes a bookmark slot on the server and, on success, hands the returned bookmark list to the
 * scene's WorldCameraControl.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization.Json;


public class SimFieldBookmarkDelete
{
    public static ServerWebRequest callDelegate(bool isTerminator, ServerWebRequest.ResponseDelegate dlgt, int slot)
    {
        string url = ServerComWork.stBaseURL + "FieldBookmarkDelete.do";
        WWWForm form = new WWWForm();
        form.AddField("slot", slot.ToString());

        ServerWebRequest swre = new ServerWebRequest(url, form, ServerComWork.hsHeader, dlgt, ServerConst.RESPONSE_TYPE.SimFieldBookmarkDelete, isTerminator, null);

        return swre;
    }

    public class Response : CIResponse
    {
        public Response()
        {
            res_code = 0;
            error = string.Empty;
        }
        /// <summary>
        /// Checks res_code itself instead of using CheckResultCode. res_code is required, and a
        /// non-zero code stores the code and a prepared error_msg.
        /// </summary>
        public void Parse(string jstr)
        {
            try
            {
                ServerSimpleJSON j = new ServerSimpleJSON(jstr);
                Dictionary<string, object> dict = j.parse();

                int errorCode = System.Convert.ToInt32(dict["res_code"]);

                if (errorCode != 0)
                {
                    res_code = errorCode;
                    // res_code is set before error_msg is read, so if error_msg is missing the
                    // non-zero code survives and error holds the exception message.
                    error = ServerUtility.PrepareErrorMessage(System.Convert.ToString(dict["error_msg"]));
                }
                else
                {
                    SIM_Bookmark[] bookmark;
                    ServerUtility.Parse_SIM_Bookmarks(dict, out bookmark);
                    // Uses the first WorldCameraControl found in the scene; if none exists, the
                    // parsed bookmarks are discarded. As a Unity object lookup, this must run on
                    // the main thread.
                    WorldCameraControl cameraController = GameObject.FindObjectOfType(typeof(WorldCameraControl)) as WorldCameraControl;
                    if (cameraController != null)
                    {
                        cameraController.RenewBookmarks(bookmark);
                    }
                }

            }
            catch (Exception e)
            {
                // Any exception, including a missing res_code, ends up as the error text.
                if (e != null)
                    error = e.Message;
                else
                    error = null;
            }
        }
    }
}
