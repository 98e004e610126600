/// <summary>
/// Lets an instance be used directly as a condition: it converts to true when it is not null.
/// </summary>
public class Nullable
{
	public Nullable()
	{
		
	}
	public static implicit operator bool(Nullable o)
	{
		return (o != null);
	}
}
