/*
 * Steers an entity straight at a target entity at a fixed speed and moves it, and removes it with
 * an explosion once the entity is dead.
 */
using System;
using EntityEngine;
using System.Collections.Generic;

namespace EntityEngine
{
	public class TrackBehaviour : Behaviour
	{
		public const int ESCAPE_NEVER = -1;
		public const int ESCAPE_SOONER = 60;
		public const int ESCAPE_LATER = 200;

		Entity track; //This behaviour will track this entity
		int spd;
		
		public TrackBehaviour(Entity track, int spd)
		{
			this.track = track;
			this.spd = spd;
		}
		
		public void Perform(Entity e, World wo, List<Behaviour> removeBehaviour, List<Entity> removeEntity)
		{
			//Check if dead
			if(e.dead)
			{
				// Removal is only requested here, and the rest of Perform still runs, so the
				// entity moves once more this frame.
				removeEntity.Add(e);
				wo.explosion(e);
			}
			
			//Compute rotational heading...
			float theta = (float) Math.Atan2(track.x - e.x, track.y - e.y);
			
			//Compute distance from target
			float dist = Math.Abs(track.x - e.x) + Math.Abs(track.y - e.y);
			
			// When the target is dead the velocity is left unchanged, so the entity coasts on its
			// last heading.
			if(!track.dead)
			{	
			   e.xv = (float) Math.Sin(theta) * spd;
			   e.yv = (float) Math.Cos(theta) * spd;
			}
			
			//Move
			e.x += e.xv;
			e.y += e.yv;
		}
	}
}
