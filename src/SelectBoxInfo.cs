using System.Collections.Generic;

/// <summary>
/// The SelectBox table: the choices of each select box.
/// </summary>
[ResourceData("SelectBox")]
public class SelectBoxInfo : BaseResourceData<List<CSelectBoxInfoData>>
{
    public SelectBoxInfo(string name) : base(name, typeof(SelectBoxInfo)) { }
}
