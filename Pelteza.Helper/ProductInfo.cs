namespace Pelteza.Helper
{
/// <summary>
/// Класс ProductInfo.
/// </summary>
	public class ProductInfo
	{
		/// <summary>
		/// The series index and product index are ushort values. The entries in LicenseInfos keep
		/// the product index inside the block of 16 that belongs to the series.
		/// </summary>
		public ProductInfo(string seriesName, ushort seriesIndex, string productName, ushort productIndex)
		{
			SeriesName = seriesName;
			SeriesIndex = seriesIndex;
			ProductName = productName;
			ProductIndex = productIndex;
		}
/// <summary>
/// Имя серии
/// </summary>
		public string SeriesName { get; set; }
/// <summary>
/// Индекс серии
/// </summary>
		public ushort SeriesIndex { get; set; }
/// <summary>
/// Имя продукта
/// </summary>
		public string ProductName { get; set; }
/// <summary>
/// Индекс продукта
/// </summary>
		public ushort ProductIndex { get; set; }
	}
}
