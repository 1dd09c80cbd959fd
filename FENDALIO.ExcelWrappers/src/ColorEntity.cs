/*
 * Describes a color choice as a color, a kind and a tint/shade value. It converts to and from a
 * serializable settings record and defines equality through the hash code. Mixed and no-color
 * kinds compare by kind only, simple colors by kind and RGB, and all other kinds also by tint and
 * shade.
 */
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using FENDALIO.OfficeWrappers;
using FENDALIO.OfficeWrappers.OfficeWrapperEnums;

namespace FENDALIO.ExcelWrappers
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public partial class ColorEntity
	{
		/// <summary>
		/// These are the kinds for which color and tint carry no meaning; both GetHashCode and the
		/// debugger text stop after the kind for them.
		/// </summary>
		private readonly ColorEntityType[] _checkItemTypeOnly = 
			new[] 
			{
				ColorEntityType.MixedColorEntity,
				ColorEntityType.NoColorEntity,
			};

		public ColorEntity(Color color, ColorEntityType itemType)
			: this(color, itemType, 0.0)
		{
		}

		public ColorEntity(Color color, ColorEntityType itemType, double tintAndShade)
		{
			Color = color;
			ItemType = itemType;
			TintAndShade = tintAndShade;
		}

		public Color Color { get; private set; }
		public ColorEntityType ItemType { get; private set; }
		public double TintAndShade { get; private set; }

		public static ColorEntity CreateFromColorEntitySettingsData(ColorEntitySettingsData data)
		{
			return new ColorEntity(data.Color, (ColorEntityType)data.ItemType, data.TintAndShade);
		}

		public static ColorEntitySettingsData CreateSettingsData(ColorEntity data)
		{
			// A null entity maps to a null settings record rather than throwing.
			if (data == null) { return null; }
			return new ColorEntitySettingsData
			{
				Color = data.Color,
				ItemType = (int)data.ItemType,
				TintAndShade = data.TintAndShade
			};
		}

		public static ColorEntity CloneColorEntity(ColorEntity entityToClone)
		{
			return new ColorEntity(entityToClone.Color, entityToClone.ItemType, entityToClone.TintAndShade);
		}

		[SuppressMessage("ReSharper", "UnusedMember.Local")]
		private string DebuggerDisplay
		{
			get
			{
				string itemTypeName = System.Enum.GetName(typeof(ColorEntityType), ItemType);

				if (_checkItemTypeOnly.Contains(ItemType))
				{
					return string.Format("ItemType: {0}", itemTypeName);
				}
				if (itemTypeName.StartsWith("Theme"))
				{
					  return string.Format("ItemType: {0}, TintAndShape: {1}", itemTypeName, TintAndShade);
				}
				if (ItemType == ColorEntityType.SimpleColorEntity)
				{
					return string.Format("ItemType: {0}, Color: {1}", itemTypeName, ColorTranslator.ToHtml(Color));
				}
				
				return string.Format("ItemType: {0}, Color: {1}, TintAndShape: {2}", itemTypeName, ColorTranslator.ToHtml(Color), TintAndShade);
			}
		}

		public override int GetHashCode()
		{
			int t = (int)ItemType;
			if (_checkItemTypeOnly.Contains(ItemType))
			{
				return t;
			}

			// Example: a kind with value 2 and R 0x10, G 0x20, B 0x30 gives 0x210, then 0x21020,
			// then 0x2102030; bits shifted past 32 are dropped without an overflow error.
			t = (t << 8) ^ Color.R;
			t = (t << 8) ^ Color.G;
			t = (t << 8) ^ Color.B;

			if (ItemType == ColorEntityType.SimpleColorEntity)
			{
				return t;
			}

			t ^= TintAndShade.GetHashCode();
			return t;
		}

		public override bool Equals(object obj)
		{
			if (obj == null) { return false; }
			ColorEntity objAsColorEntity = obj as ColorEntity;
			if (objAsColorEntity == null) { return false; }
			// Two entities are equal exactly when their hash codes match, so the same
			// kind-dependent rules decide which fields count.
			return GetHashCode() == objAsColorEntity.GetHashCode();
		}

	}
}
