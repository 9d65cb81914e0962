/// <summary>
/// A binding whose value container kind can be set fluently for chaining.
/// </summary>
public class KVBinding : PrineTia.BindChild<KVBinding>
{
	public KVBinding ()
	{
	}
	public KVBinding SetValueEnum (PrineTia.Value.ContainerEnum containerEnum)
	{
		this.valueContainerEnum = containerEnum;
		return this;
	}
}
