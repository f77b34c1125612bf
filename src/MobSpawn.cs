/*
 * Spawns monsters of type IdSpawn around positionSpawn while Status is on. Status is set through
 * Interaction, as the lever does. Every delaySpawn seconds it adds one monster if fewer than
 * maxSpawn are tracked. Otherwise it removes destroyed monsters from the list so later ticks can
 * spawn again.
 */
using System.Collections.Generic;
using UnityEngine;

public class MobSpawn : MonoBehaviour
{
    public int IdSpawn = 0;
	public Transform positionSpawn;
	bool Status = false;

	public float delaySpawn;
	public float areaSpawn;
	float delay = 0;

	public int maxSpawn;

	List<GameObject> mobs = new List<GameObject>();

	void Update()
	{
		if(Status)
		{
			if(delay < 0)
			{
				delay = delaySpawn;
				if(mobs.Count < maxSpawn)
				{
					Spawn();
				}
				else
				{
					for(int i = mobs.Count-1; i > -1; i--)
					{
						// Destroyed Unity objects compare equal to null, so killed monsters are
						// removed here.
						if(mobs[i] == null)
						{
							mobs.RemoveAt(i);
						}
					}
				}
			}
			else
			{
				delay -= Time.deltaTime;
			}
        }
	}

	void Spawn()
	{
		BancoDados.monstros newmonstro = BancoDados.thisComponent.Monstros[IdSpawn];
		GameObject newEnemy = Instantiate(newmonstro.prefab, positionSpawn.position, positionSpawn.rotation);
		// Places each monster at a random offset within ±areaSpawn on x and z, at the spawn
		// point's height.
		newEnemy.transform.position += new Vector3(Random.Range(-areaSpawn, areaSpawn), 0, Random.Range(-areaSpawn, areaSpawn)); 
		newEnemy.GetComponent<MonstroController>().StartMonstro(newmonstro, Random.Range(0,360));
		mobs.Add(newEnemy);
	}
	public void Interaction(bool status)
	{
		// IdSpawn 0 makes the spawner ignore every interaction.
		if(IdSpawn < 1)
		{
			return;
        }
		this.Status = status;
		// The first spawn waits a full delaySpawn after switching on.
		delay = delaySpawn;
	}
}
