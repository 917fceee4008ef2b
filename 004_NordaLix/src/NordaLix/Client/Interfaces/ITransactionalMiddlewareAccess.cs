namespace NordaLix.Client.Interfaces
{
	/// <summary>
	/// All the classes implementating this interface will do operation within tansaction context.
	/// </summary>
	public interface ITransactionalMiddlewareAccess
	{
		/// <summary>
		/// Start a new transaction
		/// </summary>
		void StartTransaction();

		/// <summary>
		/// Commit the transaction. 
		/// For example, in the OJT case, if all the records are inserted, commit the transaction.
		/// </summary>
		void CommitTransaction();

		/// <summary>
		///  Abort the transactoin. 
		/// For example, in the OJT case, if one of the insert fails, roll back the transaction.
		/// </summary>
		void AbortTransaction();
	}
}
