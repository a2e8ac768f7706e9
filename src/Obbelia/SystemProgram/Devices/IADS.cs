namespace Obbelia.SystemProgram.Devices {

	/// <summary>
	/// Called once the ad is over; completed is false when it was not watched to the end.
	/// </summary>
	public delegate void eventAds(bool completed);

	/// <summary>
	/// An ad provider: whether it has an ad to show, and showing it.
	/// </summary>
	public interface IADS {
		bool isAdAvailable();
		bool show(eventAds signal_completed);
	}
}
