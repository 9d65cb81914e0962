/*
 * A binder that stamps each raw binding with a value container kind. The kind is Array unless
 * another is given.
 */
using System;

public class TVBinder : PrineTia.Binder<TVBinder, KVBinding>
{
	public TVBinder() :this(PrineTia.Value.ContainerEnum.Array) {

	}
	
	public TVBinder(PrineTia.Value.ContainerEnum containerEnum)
	{
	    this.containerEnum = containerEnum;
	}
	
	/// <summary>
	/// Publicly settable but readable only by subclasses.
	/// </summary>
	public PrineTia.Value.ContainerEnum containerEnum
	{
	    protected get; set;
	}
	
	protected override KVBinding GetRawBinding()
	{
	    return base.GetRawBinding()
	              .SetValueEnum(containerEnum);
	}
}
