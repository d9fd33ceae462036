using Android.Runtime;

namespace NorviRa.Customer
{
	public partial class Resource
	{
		
		public partial class Color
		{
			
			static Color()
			{
				global::Android.Runtime.ResourceIdManager.UpdateIdValues();
			}
			
			private Color()
			{
			}
		}
	}
}
