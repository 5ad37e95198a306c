/*
 * Picks a projectile animation clip by effect type and passes it, with the start and end
 * positions, to the inherited StartMove.
 */
using UnityEngine;

[AddComponentMenu("")]
public class AnimLogEffectMoverScript : AnimLogObjectMoverScript
{	
	public void StartMove( int type, Vector3 pos, Vector3 to )
	{
		AnimationState anim;
	
		// Types 6, 8, 10, 12 and 14 have their own clips; every other type uses the arrow clip.
		switch( type )
		{
		//default: 突き刺さる矢  type:4 type: 5
		default:anim = Anim[ "Effect_MoveArrow" ];break;
		
		case 6 :anim = Anim[ "Effect_MoveMagicBall" ];break;
		
		case 8 :anim = Anim[ "Effect_MoveFlame" ];break;

		case 10:anim = Anim[ "Effect_MoveIce" ];break;

		case 12:anim = Anim[ "Effect_MoveRock" ];break;
		
		case 14:anim = Anim[ "Effect_MoveWind" ];break;		
		}
		
		StartMove( anim, pos, to );
	}
}
