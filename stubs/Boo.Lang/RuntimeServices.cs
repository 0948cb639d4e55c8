// Stand-in for Boo.Lang: the runtime helpers, list class and dispatch namespace that Boo-compiled scripts use.
using System;
using System.Collections;

namespace Boo.Lang
{
	public class List : System.Collections.Generic.List<object>
	{
	}
}

namespace Boo.Lang.Runtime.DynamicDispatching
{
	public delegate object Dispatcher(object target, object[] args);
}

namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		public static string op_Addition(string lhs, object rhs)
		{
			return lhs + rhs;
		}

		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == rhs) return true;
			if (lhs == null || rhs == null) return false;
			TypeCode l = Type.GetTypeCode(lhs.GetType()), r = Type.GetTypeCode(rhs.GetType());
			if (IsNumeric(l) && IsNumeric(r))
			{
				if (l == TypeCode.Single || l == TypeCode.Double || r == TypeCode.Single || r == TypeCode.Double)
					return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
				return Convert.ToDecimal(lhs) == Convert.ToDecimal(rhs);
			}
			return lhs.Equals(rhs) || rhs.Equals(lhs);
		}

		public static bool ToBool(object value)
		{
			if (value == null) return false;
			if (value is bool) return (bool)value;
			if (IsNumeric(Type.GetTypeCode(value.GetType()))) return Convert.ToDouble(value) != 0;
			if (value is string) return ((string)value).Length != 0;
			if (value is ICollection) return ((ICollection)value).Count != 0;
			return true;
		}

		static bool IsNumeric(TypeCode code)
		{
			return code >= TypeCode.SByte && code <= TypeCode.Decimal;
		}
	}
}
