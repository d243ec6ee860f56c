/*
 * Null-tolerant StringBuilder helpers that return the same builder for chaining, or null when the
 * builder is null.
 */
using System.Text;
public static class StringBuilderExtensions
{
	public static StringBuilder Clear(this StringBuilder builder)
	{
		if (builder == null) {
			return null;
		}
		// Setting Length to 0 drops all content but keeps the builder's allocated capacity.
		builder.Length = 0;
		return builder;
	}
	public static StringBuilder Combine(this StringBuilder builder, params string[] parameters)
	{
		if (builder == null) {
			return null;
		}
		for (int i = 0; i < parameters.Length; i++) {
			builder = builder.Append(parameters[i]);
		}
		return builder;
	}	
}
