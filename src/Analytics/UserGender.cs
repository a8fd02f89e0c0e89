namespace Analytics
{
	/**
     * Used in GetUser, it specifies user's gender.
     */
	public enum UserGender
	{
		/// <summary>
		/// None is 0, so an unset gender reads as None.
		/// </summary>
		None = 0,
		Male = 1,
		Female = 2
	}
}
