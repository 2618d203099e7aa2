/*
 * Holds the state for one FTP operation: the FtpWebRequest, a file name, any exception raised, a
 * status description and an upload-progress delegate. Each property only reads or writes its
 * backing field and does no checks, so it can be filled in any order.
 */
using System;
using System.Net;



public class FtpState
{
    private FtpWebRequest request;
    private String fileName;
    /// <summary>
    /// Starts as null, so null means no exception has been stored yet.
    /// </summary>
    private Exception operationException = null;
    /// <summary>
    /// Starts as null until a caller assigns a progress callback.
    /// </summary>
    private UploadStepDelegate uploadProgressDelegate = null;
	private String status;


	public FtpState() { }


    public FtpWebRequest Request
    {
        get
        {
            return request;
        }
        set
        {
            request = value;
        }
    }

    public String FileName
    {
        get
        {
            return fileName;
        }
        set
        {
            fileName = value;
        }
    }

    public Exception OperationException
    {
        get
        {
            return operationException;
        }
        set
        {
            operationException = value;
        }
    }

    public String StatusDescription
    {
        get
        {
            return status;
        }
        set
        {
            status = value;
        }
    }

    public UploadStepDelegate StepProgressDelegate
    {
        get
        {
            return uploadProgressDelegate;
        }
        set
        {
            uploadProgressDelegate = value;
        }
    }
}
