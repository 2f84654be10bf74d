/// <summary>
/// Lets a float be written as x.Comma3Format(), the same as DefineClass.Comma3Format(x).
/// </summary>
public static class FloatExtension
{
	public static string Comma3Format(this float num)
	{
		return DefineClass.Comma3Format(num);
	}
}
