/*
 * Holds five strings as plain get/set properties, each backed by its own private field, with no
 * logic linking or validating them.
 */
namespace PxeServices.Insurance.Policy.XSet
{
	public class PolicyLOBTable
	{

		/// <summary>
		/// Every field starts as null until its setter runs, and no setter rejects null or empty
		/// values.
		/// </summary>
		private string _LOBCd;
		private string _TableName;
		private string _RowTypeName;
		private string _TableTypeName;
		private string _LoaderTypeName;
		
		public string LOBCd
		{
			get
			{
				return _LOBCd;
			}
			set
			{
				_LOBCd = value;
			}
		}
		
		public string TableName
		{
			get
			{
				return _TableName;
			}
			set
			{
				_TableName = value;
			}
		}
		
		/// <summary>
		/// The type names are kept only as text; nothing in this class resolves them to actual
		/// types.
		/// </summary>
		public string RowTypeName
		{
			get
			{
				return _RowTypeName;
			}
			set
			{
				_RowTypeName = value;
			}
		}
		
		public string TableTypeName
		{
			get
			{
				return _TableTypeName;
			}
			set
			{
				_TableTypeName = value;
			}
		}
		
		public string LoaderTypeName
		{
			get
			{
				return _LoaderTypeName;
			}
			set
			{
				_LoaderTypeName = value;
			}
		}
	}
}
