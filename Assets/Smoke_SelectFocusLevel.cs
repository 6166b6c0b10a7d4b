/*
 * Action that adds nothing to BaseAction; all of its behaviour is inherited.
 */
using UnityEngine;

public class Smoke_SelectFocusLevel : BaseAction
{


}
