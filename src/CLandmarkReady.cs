/*
 * A building kind with no behavior beyond CBuildingBase; Create<CLandmarkReady> gives it a
 * resource name.
 */
using UnityEngine;

public class CLandmarkReady : CBuildingBase
{
	public CLandmarkReady()
		: base()
	{

	}
}
