// Stand-in for Boo's runtime (Boo.Lang), which the package registry does not serve: the three
// operators that the game's scripts call.
namespace Boo.Lang.Runtime
{
	public static class RuntimeServices
	{
		// Joins the two operands as text.
		public static string op_Addition(object left, object right) { return string.Concat(left, right); }

		public static bool op_Equality(object left, object right) { return EqualityOperator(left, right); }

		public static bool EqualityOperator(object left, object right) { return Equals(left, right); }
	}
}
