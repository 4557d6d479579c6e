namespace LANNEZO.Core
{
	/// <summary>A text to show. Type is the message's number where one is needed (a local push id).</summary>
	public interface IVFMessage
	{
		string Message { get; }
		int Type { get; }
	}

	/// <summary>A message written in both languages; the game shows the Japanese text.</summary>
	public abstract class AbstractVFMessage : IVFMessage
	{
		protected abstract string Japanese { get; }
		protected abstract string English { get; }

		public virtual string Message { get { return Japanese; } }
		public virtual int Type { get { return 0; } }
	}

	/// <summary>A message with one text for every language.</summary>
	public class VFMessage : AbstractVFMessage
	{
		readonly string _Message;
		readonly int _Type;

		public VFMessage(string message, int type = 0)
		{
			_Message = message;
			_Type = type;
		}

		protected override string Japanese { get { return _Message; } }
		protected override string English { get { return _Message; } }
		public override int Type { get { return _Type; } }
	}
}
