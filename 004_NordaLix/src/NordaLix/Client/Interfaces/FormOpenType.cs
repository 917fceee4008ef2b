namespace NordaLix.Client.Interfaces
{
	/// <summary>
	/// The ways in which a form can be opened.
	/// </summary>
	public enum FormOpenType
	{
		/// <summary>
		/// The explicit numbers keep stored or compared values stable if members are reordered.
		/// </summary>
		ModalForm = 0,
		ModelessForm = 1,
		Replace = 2,
		TabPage = 3,
	}
}
