namespace v1 {
	/// <summary>
	/// Reads and writes user data files.
	/// </summary>
	public interface ILocalStorage {
		//=========================
		//user data manipulation
		T LoadUserData<T>(string filename = "") where T : IUserData, new();
		/// <summary>
		/// Returns whether the save succeeded; filename defaults to an empty string.
		/// </summary>
		bool SaveUserData(object dataObject, string filename = "");
		//=========================
	} // end of public interface ILocalStorage
} // end of namespace v1
