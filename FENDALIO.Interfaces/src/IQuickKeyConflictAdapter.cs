namespace FENDALIO.Interfaces
{
    //note: it is not necessary to add the ServiceContract attribute to an interface for a class to implement it
	public interface IQuickKeyConflictAdapter
	{
		/// <summary>
		/// The interval decides when a quick key conflict reminder is shown again.
		/// </summary>
		int GetRemindMeTimeInterval();

		void SetRemindMeAgain(int timeInterval);
	}
}
