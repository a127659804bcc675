using System;
using FHt;
using Quaratia.Platform;
using B7o;
using Rf4;
using KEF;
using f5i;

namespace O4K;

public partial class f4N : BlazorUCDialog
{
    private Exception exception;
    private String name;
    private String email;
    private String message;
    private Boolean flag;

    public f4N()
    {
    }

    public f4N(Exception error)
    {
        SetException(error);
    }

    public Exception f7CD()
    {
        return exception;
    }

    /// <summary>
    /// The stored exception is the one wF7E returns, which need not be the argument itself.
    /// </summary>
    private void SetException(Exception error)
    {
        exception = O78.jq5V().wF7E(error);

        // A failure in e23g is swallowed so that building the dialog never throws from the
        // constructor.
        try {
            Logger.LogException(exception);
        } catch (Exception) {
            // Ignore errors
        }
    }

    public String B7CX()
    {
        return name;
    }

    public void u7CB(String value)
    {
        name = value;
    }

    public String Email
    {
        get { return email; }
        set { email = value; }
    }

    public String Message
    {
        get { return message; }
        set { message = value; }
    }

    public Boolean E7Ct()
    {
        return flag;
    }

    public void c7Cz(Boolean value)
    {
        flag = value;
    }
}
