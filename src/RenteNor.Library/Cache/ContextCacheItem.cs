/*
 * Pairs one cached value with a separate validity flag, so a value can be kept but marked invalid.
 */
namespace RenteNor.Library.Cache
{
	public class ContextCacheItem<TValue>
	{
		bool _isValid;
		TValue _value;

		public ContextCacheItem()
		{
		}

		#region Properties
		public bool IsValid
		{
			get { return _isValid; }
			set { _isValid = value; }
		}

		public TValue Value
		{
			get { return _value; }
			set { _value = value; }
		}
		#endregion

	}
}
