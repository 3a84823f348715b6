using System;


namespace Pelteza.Helper
{
/// <summary>
/// Класс LicenseKeyInfo.
/// </summary>
	public class LicenseKeyInfo
	{
		/// <summary>
		/// Stores the values as given. Null strings are accepted.
		/// </summary>
		public LicenseKeyInfo(ushort index, string name, string description)
		{
			Index = index;
			Name = name;
			Description = description;
		}
/// <summary>
/// Индекс
/// </summary>
		public ushort Index { get; set; }

/// <summary>
/// Имя
/// </summary>
		public string Name { get; set; }

/// <summary>
/// Описание
/// </summary>
		public string Description { get; set; }
	}
}
