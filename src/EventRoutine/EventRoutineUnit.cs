namespace EventRoutine
{
	/// <summary>
	/// The routine play: a play reply is played by entering the routine scene with it, as the
	/// first play from the member choice does.
	/// </summary>
	public class EventRoutineUnit
	{
		public static readonly EventRoutineUnit eventRoutineUnit = new EventRoutineUnit();

		public void GoToEventRoutinePlay(EventRoutinePlayDto dto)
		{
			SessionManager.EventRoutinePlay.eventRoutinePlayData = dto;
			Scene.EventRoutine.Move();
		}
	}
}
