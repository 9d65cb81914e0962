/*
 * A binder that stamps each raw binding with a value container kind. The kind is Array unless
 * another is given.
 */
using System;

public class KVBinder : PrineTia.Binder<KVBinder, KVBinding>
{
	public KVBinder() :this(PrineTia.Value.ContainerEnum.Array) {

	}
	
	public KVBinder(PrineTia.Value.ContainerEnum containerEnum)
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
