namespace SponsorPay {
	/// <summary>
	/// This class allows to store a location (latitude and longitude)
	/// </summary>
	public class SPLocation
	{
		/// <summary>
		/// The Longitude of the location
		/// </summary>
		public double Long { get; set; }
		/// <summary>
		/// The Latitude of the location
		/// </summary>
		public double Lat { get; set; }
	}
}
