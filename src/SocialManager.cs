/*
 * Opens fixed Facebook and Twitter page addresses through Application.OpenURL, via one shared
 * static instance.
 */
using UnityEngine;

public class SocialManager
{
	public static SocialManager instance = new SocialManager();

	public virtual void fbLikeIt ()
	{
		Application.OpenURL("http://www.facebook.com/StudioLikeitTest");
	}

	public virtual void twLikeIt ()
	{
		Application.OpenURL("http://twitter.com/StudioLikeitTest");
	}
}
