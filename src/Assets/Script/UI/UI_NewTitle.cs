/*
 * Screen with no behavior beyond UIBase, tagged as UI_NEW_TITLE.
 */
using UnityEngine;

public class UI_NewTitle : UIBase
{
	public override void OnStart(UIManager manager)
	{
		base.OnStart(manager);

		type = UIEnum.UI_TYPE.UI_NEW_TITLE;
	}

	public override void Move()
	{
		base.Move();
	}
}
