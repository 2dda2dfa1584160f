// Base of the data tables: id, name, order, state and the flag bits of a row.
namespace data
{
	public class BaseData
	{
		public static main.AppData apdat_ = null;

		public int id_;
		public string name_;
		public int sort_;
		public int state_;
		public bool new_;
		public int flag_;

		public bool Check(int bit)
		{
			return (flag_ & bit) != 0;
		}
	}
}
