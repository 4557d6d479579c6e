using System.Collections.Generic;

namespace LANNEZO.Core
{
	/// <summary>
	/// A scene that can be moved to.
	/// </summary>
	public interface IVFScene
	{
		void Move();
	}

	/// <summary>
	/// A scene: its request (Dao) runs first, then its panels are built, then Init runs.
	/// </summary>
	public abstract class AbstractVFScene : IVFScene
	{
		public abstract IList<IVFPanelBuilder> PanelList { get; }

		public virtual IVFResourceBGM BGM { get { return null; } }

		// The request whose reply the panels are built from; none by default.
		protected virtual IVFDao Dao { get { return null; } }

		public virtual void Init()
		{
		}

		public void Move()
		{
			VFSceneManager.Move(this);
		}

		internal IVFDao GetDao()
		{
			return Dao;
		}
	}
}
