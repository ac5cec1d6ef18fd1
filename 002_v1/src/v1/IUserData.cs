namespace v1 {
	//all IUserData need default generator
	public interface IUserData {
		/// <summary>
		/// Fills the object with default values.
		/// </summary>
		void GenerateDefaultData();
	}
}
