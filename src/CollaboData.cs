/*
 * Resource table registered as Collabo, whose value is a list of CollaboDataInfo rows.
 */
using System.Collections.Generic;

[ResourceData("Collabo")]
public class CollaboData : BaseResourceData<List<CollaboDataInfo>>
{
    public CollaboData(string name) : base(name, typeof(CollaboData)) { }
}
