/*
 * Action whose Start does nothing and reports success by returning true.
 */
using UnityEngine;

public class Smoke_Initialize : BaseAction
{
	public override bool Start()
	{		
		return true;
	}
}
