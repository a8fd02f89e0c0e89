namespace GoogleMobileAds.Api {
    /// <summary> Gender for targeting. </summary>
	public enum Gender {
		/// <summary>
		/// Unknown is 0, so gender targeting left unset reads as Unknown.
		/// </summary>
		Unknown,
		Male,
		Female
	}
}
