/*
 * An error object with a numeric code and text, read from a reply as an int followed by a
 * length-prefixed string.
 */
using ConsoleApplication1;

public class BizException : Complex
{
	public BizException()
	{

	}
	
	public BizException(int code, string info)
	{
		this.code = code;
		this.info = info;
	}
	
	public int code;
	public string info;
	
	public override void Read(ReceiveMsg rm)
	{
		code = rm.ReceiveInt();
		info = rm.ReceiveString();
	}
}
