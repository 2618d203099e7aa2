/*
 * Feedback window that gathers the typed suggestion and contact fields, mails them as a form post,
 * and zips them with the debug log for an FTP upload. On Send, ConstructSendData writes the text
 * file, sends the mail and stores a ZipFiles enumerator. Update steps that enumerator once per
 * frame, and its last step starts the upload. Update then polls the returned FtpState until it
 * reports an exception or a status description. While either phase is active, a second Send is
 * ignored and Close only hides the window. m_sendingStepByte over m_sendingTotalByte drives the
 * progress bar in both phases.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using ICSharpCode.SharpZipLib.Zip;

public class GUIFeedback : GUIWindowForm {
    public UIButton btn_Send;
    public UIButton btn_Cancel;
    public SpriteText text_title;
    public SpriteText text_suggest;
    public UITextField textfield_input;
    public UITextField textfield_QQ;
    public UITextField textfield_Email;
    public UnityEngine.GameObject m_loadingState;
    public SpriteText m_loadingStateText;
    public UIProgressBar m_loadingProgressBar;
    public SpriteText DebugText;
    private bool m_modifiedSuggest = false;

    /// <summary>
    /// Non-null only during the zip phase; Update advances it each frame and sets it back to null
    /// once MoveNext returns false.
    /// </summary>
    private IEnumerator m_sendingEnumerator = null;
    /// <summary>
    /// Starting at 1 keeps the progress ratio in Update finite before ConstructSendData replaces it
    /// with the summed file sizes.
    /// </summary>
    private long m_sendingTotalByte = 1;
    private long m_sendingStepByte = 0;
    /// <summary>
    /// Set when the upload starts; SetProcessState(false) clears it, which is what ends the upload
    /// polling in Update.
    /// </summary>
    private FtpState m_sendFtpState;

    public override void InitializeGUI()
    {
        // Repeat calls return here, so the button delegates are registered once.
        if (_mIsLoaded)
            return;
        _mIsLoaded = true;

        GUILevel = 5;

        SetProcessState(false);

        text_title.Text = GUIFontColor.NewColor1H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000049);
        text_suggest.Text = GUIFontColor.NewColor6H + Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000048);
        text_title.SetCharacterSize(25);
        btn_Send.SetValueChangedDelegate(ButtonUpDelegate);
        btn_Cancel.SetValueChangedDelegate(ButtonUpDelegate);

        textfield_input.spriteText.SetColor(GUIFontColor.ConvertColor(GUIFontColor.NewColor10H));
        UnityEngine.Input.imeCompositionMode = UnityEngine.IMECompositionMode.On;

        DebugText.Text = "(您的 RoleId: " + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID + ")";
    }

    /// <summary>
    /// True switches both buttons to the in-progress labels; false restores the idle labels and
    /// drops the FTP state.
    /// </summary>
    private void SetProcessState(bool _state)
    {
        if ( _state )
        {
            btn_Send.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23400026);
            btn_Cancel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000047);
        }
        else
        {
            btn_Send.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(23300003);
            btn_Cancel.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(21200025);
            m_sendFtpState = null;
        }
    }

    private void ButtonUpDelegate(IUIObject obj)
    {
        if (obj == null)
            return;

        UIButton button = obj as UIButton;
        if (button == btn_Send)
        {
            // A send is refused while zipping or uploading is still under way.
            if ( m_sendingEnumerator != null || m_sendFtpState != null )
                return;

            try
            {
                ConstructSendData();
            }
            catch (Exception e)
            {
                Debug.LogError("ConstructSendData Error :" + e.Message);
            }
        }
        else
        {
            // Any button other than Send, in practice Cancel, closes the window.
            Close();
        }
    }

    /// <summary>
    /// The suggestion file is written and mailed only when at least one of the three fields is
    /// non-empty.
    /// </summary>
    private bool IsModified()
    {
        return textfield_input.text.Length > 0 || textfield_QQ.text.Length > 0 || 
            textfield_Email.text.Length > 0;
    }

    private void ConstructSendData()
    {
        SetProcessState(true);
        m_loadingStateText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000046);

        string t_logfile = UnityEngine.Application.persistentDataPath + "/suggest.txt";
        List<string> t_filelist = new List<string>();
        // The debug log is always the first entry, and ZipFiles names the archive after it.
        t_filelist.Add(Debug.GetWriteLogFilename());

        if (IsModified())
        {
            var t_builder = new StringBuilder(); ;
            t_builder.AppendLine(textfield_input.text);
            t_builder.AppendLine();
            t_builder.AppendLine("RoleId:\t" + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID);
            t_builder.AppendLine("Device:\t" + NativeConnectManager.GetMachineType());
            t_builder.AppendLine("QQ:\t\t" + textfield_QQ.text);
            t_builder.AppendLine("Email:\t" + textfield_Email.text);

            // FileMode.Create overwrites the text left by any earlier send.
            using (FileStream t_stream = new FileStream(t_logfile, FileMode.Create, FileAccess.Write, FileShare.None))
            {
                using (StreamWriter m_streamWriter = new StreamWriter(t_stream))
                {
                    m_streamWriter.WriteLine(t_builder.ToString());
                }
            }

            // The mail subject is a word-table text followed by the player name; the body is the
            // same text written to the file.
            HttpMailSend(Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000045) + 
                Singleton<Globals>.Instance.MGameDataManager.MActorData.BasicData.Name, t_builder.ToString());

            t_filelist.Add(t_logfile);
        }
        
        // Example: a 10000-byte log plus a 500-byte suggestion file gives a total of 10500, and
        // progress is stepped bytes over 10500.
        m_sendingTotalByte = 0;
        m_sendingStepByte = 0;
        foreach (string t_file in t_filelist)
        {
            FileInfo t_fileInfo = new FileInfo(t_file);
            m_sendingTotalByte += t_fileInfo.Length;
        }

        // No zipping happens here; the work starts when Update first calls MoveNext.
        m_sendingEnumerator = ZipFiles(t_filelist);
    }

    private IEnumerator ZipFiles(List<string> _files)
    {
        m_loadingStateText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000044);
        string t_zipFilename = _files[0];
        if (Singleton<Globals>.Instance.MGameDataManager.MActorData != null)
        {
            t_zipFilename = Path.GetDirectoryName(t_zipFilename) + "/" + Singleton<Globals>.Instance.MGameDataManager.MActorData.PlayerID.ToString() + "_" + Path.GetFileName(t_zipFilename);
        }

        // Every ".txt" in the path is replaced. Example: "log.txt", PlayerID 42 and a timestamp of
        // 1700 after dividing by 1000 give "42_log_1700.zip".
        t_zipFilename = t_zipFilename.Replace(".txt", "_" + HelpUtil.CurrTimeStamp() / 1000 + ".zip");
        FileInfo t_fi = new FileInfo(t_zipFilename); 
        if (t_fi.Exists)
        {
            t_fi.Delete();
        }

        using (ZipOutputStream oS = new ZipOutputStream(File.Create(t_zipFilename)))
        {
            oS.SetLevel(9);
            byte[] buffer = new byte[4096];

            foreach (string file in _files)
            {
                ZipEntry entry = new ZipEntry(Path.GetFileName(file));
                entry.DateTime = DateTime.Now;
                oS.PutNextEntry(entry);

                // FileShare.ReadWrite lets the log be read while another stream may still hold it
                // open for writing.
                using (FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
                {
                    int sourceBytes;
                    do
                    {
                        sourceBytes = fs.Read(buffer, 0, buffer.Length);
                        oS.Write(buffer, 0, sourceBytes);
                        m_sendingStepByte += sourceBytes;
                        // Yielding after each chunk of up to 4096 bytes spreads compression over
                        // frames so the progress bar can update between chunks.
                        yield return 1;
                    }
                    while (sourceBytes > 0);
                }
            }

            oS.Finish();
            oS.Close();
        }

        // The counter is reset so the upload callback counts from zero. The total still holds the
        // uncompressed sizes, so the bar may stop short of 1 until success is reported.
        m_sendingStepByte = 0;
        // The upload starts inside the enumerator's last step, so m_sendFtpState is set before the
        // enumerator reports completion.
        SendingZipFile(t_zipFilename);
        yield return null;
    }

    private void SendingZipFile(string _zipFile)
    {
        m_loadingStateText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000043);
        // The callback adds each uploaded byte count to the shared counter that Update reads.
        m_sendFtpState = new AsynchronousFtpUpLoader().Upload(_zipFile, "ftp://feedback.example", "uploader@feedback.example", 
            "<FTP_PASSWORD>", (bytes) => { m_sendingStepByte += bytes; });
    }

    /// <summary>
    /// The request body is written synchronously while the request is built, and only the response
    /// is read asynchronously. The reply is only logged. Exceptions raised before BeginGetResponse
    /// returns are caught here.
    /// </summary>
    private void HttpMailSend(string subject, string content)
    {
        try
        {
            var t_url = "http://mail.feedback.example/ssm.php";
            Dictionary<string, string> t_params = new Dictionary<string, string>();
            t_params.Add("to", "feedback@feedback.example");
            t_params.Add("pass", "<MAIL_API_PASSWORD>");
            t_params.Add("reply", "feedback-reply@feedback.example");
            t_params.Add("sub", subject);
            t_params.Add("body", content );

            var t_httpRequest = CreatePostHttpRequest(t_url, t_params);
            t_httpRequest.BeginGetResponse(ar =>
                {
                    // AsyncState is the request object passed as the second argument to
                    // BeginGetResponse.
                    var t_request = ar.AsyncState as HttpWebRequest;
                    if (t_request == null)
                    {
                        return;
                    }

                    var t_response = t_request.EndGetResponse(ar) as HttpWebResponse;
                    StreamReader t_reader = new StreamReader(t_response.GetResponseStream());
                    Debug.LogWarning("------------------> HttpMailSend result:" + t_reader.ReadToEnd());
                }, t_httpRequest);
        }
        catch (Exception e)
        {
            Debug.LogError(e.Message + "\n" + e.StackTrace);
        }
    }

    /// <summary>
    /// Joins the pairs as key=value with "&amp;" between them, encoding only the values. For
    /// example, keys "to" and "sub" give "to=X&amp;sub=Y". Throws when the url is null or empty.
    /// </summary>
    private static HttpWebRequest CreatePostHttpRequest(string url, IDictionary<string, string> parameters)
    {
        if (String.IsNullOrEmpty(url))
        {
            throw new ArgumentNullException("url");
        }

        StringBuilder buffer = new StringBuilder();
        int i = 0;
        foreach (string key in parameters.Keys)
        {
            if (i > 0)
            {
                buffer.AppendFormat("&{0}={1}", key, URLEncoder.Encode(parameters[key]));
            }
            else
            {
                buffer.AppendFormat("{0}={1}", key, URLEncoder.Encode(parameters[key]));
            }
            i++;
        }

        var t_data = Encoding.UTF8.GetBytes(buffer.ToString());
        var t_httpRequest = WebRequest.Create(url) as HttpWebRequest;
        t_httpRequest.Method = "POST";
        t_httpRequest.ContentType = "application/x-www-form-urlencoded";
        t_httpRequest.ContentLength = t_data.Length;
        // Both the response wait and each stream read or write time out after 10 seconds.
        t_httpRequest.Timeout = 10000;
        t_httpRequest.ReadWriteTimeout = 10000;

        // Opening the request stream here sends the body before the caller calls BeginGetResponse.
        using (var stream = t_httpRequest.GetRequestStream())
        {
            stream.Write(t_data, 0, t_data.Length);
        }

        return t_httpRequest;
    }

    public override void Close()
    {
        // While a send is active the window is only hidden; base.Close(true) runs only when both
        // phases are idle.
        if (m_sendingEnumerator != null || m_sendFtpState != null)
        {
            SetVisible(false);
        }
        else
        {
            base.Close(true);
        }
    }

    public virtual void Update()
    {
        if (m_sendingEnumerator != null)
        {
            // Each MoveNext runs ZipFiles up to its next yield; the final yield null costs one
            // extra frame before completion.
            if (m_sendingEnumerator.MoveNext())
            {
                m_loadingProgressBar.Value = (float)m_sendingStepByte / m_sendingTotalByte;
            }
            else
            {
                m_sendingEnumerator = null;
            }
        }

        // This block can run in the same frame as the zip's last step, because that step has
        // already created the FTP state.
        if ( m_sendFtpState != null )
        {
            m_loadingProgressBar.Value = (float)m_sendingStepByte / m_sendingTotalByte;

            // An exception takes precedence over a status description; either outcome ends polling
            // through SetProcessState(false).
            if (m_sendFtpState.OperationException != null)
            {
                m_loadingStateText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000042);
                SetProcessState(false);
            }
            else if (m_sendFtpState.StatusDescription != null)
            {
                m_loadingStateText.Text = Singleton<Globals>.Instance.MDataTableManager.GetWordText(30000041);
                SetProcessState(false);

                // Forced to 1 because the byte total counts the uncompressed files, not the
                // uploaded zip.
                m_loadingProgressBar.Value = 1;
            }
        }
    }
}
