/*
 * Base for push-style XML handlers: subclasses receive element starts, ends and text, and call
 * StopParsing to set a flag that ShouldStopParsing then reports; nothing resets it.
 */
namespace Infragistics
{
public abstract class XmlPushEventHandler
{
	protected bool Stopped;
	public abstract void StartElement(string name, CPDictionary attributes);
	public abstract void EndElement(string name);
	public abstract void ReadTextValue(string text);
	public XmlPushEventHandler()
	{
		Stopped = false;
	}
	public virtual void ParserFinished()
	{
	}
	public bool ShouldStopParsing()
	{
		return Stopped;
	}
	public void StopParsing()
	{
		Stopped = true;
	}
}
}
