/*
 * Nine states valued 0 to 8; an unset value reads Loading, not Initialized.
 */
namespace QuareLia
{
	public enum RoomStates
	{
		Loading,
		ReadyToStart,
		Starting,
		Running,
		Stoping,
		Stopped,
		TestEnded,
		Closing,
		Initialized
	}
}
