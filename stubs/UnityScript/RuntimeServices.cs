// Part of the headless stand-in of the UnityScript/Boo runtime.
using System;
using System.Globalization;

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static object Coerce(object value, Type toType)
		{
			if (value == null || toType == null || toType.IsInstanceOfType(value)) return value;
			Type target = Nullable.GetUnderlyingType(toType) ?? toType;
			if (value is IConvertible && (target.IsPrimitive || target == typeof(decimal)))
				return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
			if (value is IConvertible && target.IsEnum)
				return Enum.ToObject(target, Convert.ChangeType(value, Enum.GetUnderlyingType(target), CultureInfo.InvariantCulture));
			throw new InvalidCastException("Cannot coerce " + value.GetType() + " to " + toType + ".");
		}
	}
}
