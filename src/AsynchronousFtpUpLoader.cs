using System;
using System.IO;
using System.Net;
using System.Threading;

/// <summary>
/// Uploads one file by FTP on a background thread to the server address its caller gives. The
/// returned FtpState reports the outcome: StatusDescription is set when the server has accepted
/// the file, OperationException when the upload failed.
/// </summary>
public class AsynchronousFtpUpLoader
{
	private const int BUFFER_SIZE = 4096;

	public FtpState Upload(string fileName, string serverUri, string userName, string password, UploadStepDelegate stepDelegate)
	{
		FtpState state = new FtpState();
		state.FileName = fileName;
		state.StepProgressDelegate = stepDelegate;

		Thread thread = new Thread(delegate()
		{
			DoUpload(state, serverUri, userName, password);
		});
		thread.IsBackground = true;
		thread.Start();

		return state;
	}

	private static void DoUpload(FtpState state, string serverUri, string userName, string password)
	{
		try
		{
			// The file goes into the folder the address names, under its own name.
			string target = serverUri.TrimEnd('/') + "/" + Path.GetFileName(state.FileName);
#pragma warning disable SYSLIB0014
			FtpWebRequest request = (FtpWebRequest)WebRequest.Create(target);
#pragma warning restore SYSLIB0014
			request.Method = WebRequestMethods.Ftp.UploadFile;
			request.Credentials = new NetworkCredential(userName, password);
			request.UseBinary = true;
			state.Request = request;

			using (FileStream file = new FileStream(state.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
			{
				request.ContentLength = file.Length;
				using (Stream requestStream = request.GetRequestStream())
				{
					byte[] buffer = new byte[BUFFER_SIZE];
					int count;
					while ((count = file.Read(buffer, 0, buffer.Length)) > 0)
					{
						requestStream.Write(buffer, 0, count);
						if (state.StepProgressDelegate != null)
						{
							state.StepProgressDelegate(count);
						}
					}
				}
			}

			using (FtpWebResponse response = (FtpWebResponse)request.GetResponse())
			{
				Debug.Log("FTP upload of " + state.FileName + ": " + response.StatusDescription);
				state.StatusDescription = response.StatusDescription;
			}
		}
		catch (Exception e)
		{
			Debug.LogError("FTP upload of " + state.FileName + " failed: " + e.Message);
			state.OperationException = e;
		}
	}
}
