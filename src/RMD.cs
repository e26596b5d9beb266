/// <summary>
/// The ad server's answer: rc 0 is success, msg its message, data the cross-promotion list.
/// </summary>
public class RMD
{
	public int rc = -1;
	public string msg = "";
	public object data;

	public void setRc(int rc)
	{
		this.rc = rc;
	}

	public void setMsg(string msg)
	{
		this.msg = msg;
	}

	public void setData(object data)
	{
		this.data = data;
	}
}
