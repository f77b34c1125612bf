/*
 * Monster behaviour: health, movement through a CharacterController with gravity, a white emission
 * flash when hit, death, and sphere-based searches for players. Another script calls Move to set
 * direction and speed, and Motion applies them each frame together with the animation speed.
 * AplicHit subtracts damage from vida, starts a blink through NewBlink and calls Dead below 1.
 * StartMonstro loads id and health from a BancoDados entry, either from MobSpawn or from Start
 * when StartConfig is set.
 */
using UnityEngine;

public class MonstroController : MonoBehaviour
{
	public int id = 0;
	public bool StartConfig = false;
	public Renderer[] meshs;
    public GameObject eixoRot;
    CharacterController CC;

	[Header("Status")]
	public int vida;
	public int vidaAtual;
	[HideInInspector] public Animator anim;
	
	public AudioClip[] DeadSond;
	bool blink = false;
	float delayBlink = 0;
	float speedBlink = 0.1f;

	void Start()
	{
        CC = GetComponent<CharacterController>();

        if (StartConfig)
		{
			// StartConfig is for monsters placed directly in a scene instead of spawned by
			// MobSpawn.
			StartMonstro(BancoDados.thisComponent.Monstros[id]);
		}
        if (eixoRot.GetComponent<Animator>())
        {
            anim = eixoRot.GetComponent<Animator>();
        }
        NewBlink();
	}

	public void StartMonstro(BancoDados.monstros data, float angularNew = 0)
	{
		id = data.id;
		// Sets both fields to the full health. AplicHit subtracts damage from vida.
		vidaAtual = vida = data.vida;
        eixoRot.transform.eulerAngles = new Vector3(0, angularNew, 0);
	}
	public void Update()
	{
		Blinking();
        Motion();
	}
	private void Blinking()
	{
		if(blink)
		{
			if(delayBlink > 0)
			{
				delayBlink -= Time.deltaTime;

				// tom rises from 0 to 255 as delayBlink falls from speedBlink to 0. With 0.05 s
				// left of 0.1, 255 - 127.5 is cast to 127, so the emission fades from dark back up
				// to white.
				byte tom = (byte)Mathf.Min(255, 255 - 255 * delayBlink/speedBlink);
				Color32 emission = new Color32(tom, tom, tom, tom);

				meshs[0].material.SetColor("_EmissionColor", emission);
				meshs[0].UpdateGIMaterials();
				for (int i = 1; i < meshs.Length; i++)
				{
					// The other renderers are given the material instance of meshs[0], so all of
					// them show the same emission.
					meshs[i].material = meshs[0].material;
				}
			}
			else
			{
				blink = false;
                meshs[0].material.SetColor("_EmissionColor", Color.white);
                meshs[0].material.DisableKeyword("_EMISSION");
                meshs[0].UpdateGIMaterials();
				for (int i = 1; i < meshs.Length; i++)
				{
					meshs[i].material = meshs[0].material;
				}
			}
		}
	}
	private void NewBlink()
	{
		// Monsters without renderers never blink.
		blink = meshs.Length > 0;
		if(blink)
		{
            meshs[0].material.SetColor("_EmissionColor", Color.white);
            meshs[0].material.EnableKeyword("_EMISSION");
            meshs[0].UpdateGIMaterials();
			for (int i = 1; i < meshs.Length; i++)
			{
				meshs[i].material = meshs[0].material;
			}
			delayBlink = speedBlink;
		}
	}

    public float AnimVel = 1;
	float MoveSpeed = 0;

    Vector3 InputMov = Vector3.zero;
	public void Move(Vector3 direction, float Speed)
	{
		MoveSpeed = Speed;
        direction.y = 0;
        
        // y is zeroed before normalizing, so movement stays horizontal at the given speed.
        InputMov = direction.normalized;

    }
    float animMotion = 0;
    public void Motion()
    {
        float newAnimMotion = AnimVel * MoveSpeed;
        float delta = Time.deltaTime;

        // A fixed downward step of 10 units per second each frame; it does not accumulate like
        // real gravity.
        Vector3 gravidade = -Vector3.up * delta * 10;

        // Below a speed of 0.1 the monster neither turns nor moves horizontally, and the animation
        // target becomes 0.
        if (MoveSpeed > 0.1f)
        {
            eixoRot.transform.rotation = Quaternion.LookRotation(InputMov, eixoRot.transform.up);
            // The displacement per frame is direction * MoveSpeed * deltaTime.
            Vector3 movimento = (InputMov.magnitude < 1 ? InputMov : InputMov.normalized) * MoveSpeed;
            gravidade+= movimento * delta;
            
        }
        else
        {
            newAnimMotion = 0;
        }
        CC.Move( gravidade);

        
        // The animator's Velocidade value moves toward AnimVel * MoveSpeed at 5 units per second,
        // so starts and stops blend smoothly.
        animMotion = Mathf.MoveTowards(animMotion , newAnimMotion, delta*5);
        if (anim)
        {
            anim.SetFloat("Velocidade", animMotion);
        }
    }

	public void AplicHit(int dano)
	{
		if(dano > 0)
		{
			PopUpText.New(transform.position+Vector3.up*2.5f, ""+dano);
			NewBlink();
			vida -= dano;
			if(vida < 1)
			{
				Dead();
			}
		}
	}
	public void Dead()
	{
		// Monsters with id 0 or 1 are never killed by this method.
		if(id > 1)
		{
			if (anim) anim.SetBool("Morto", true);
			
			// The GameObject is removed after one second, which gives the death animation time to
			// play. This script, the collider and the AI are removed at once, so the monster stops
			// moving and can no longer be hit.
			Destroy(gameObject, 1);
			Destroy(this);
			Destroy(GetComponent<CharacterController>());
			Destroy(GetComponent<CapsuleCollider>());
			Destroy(GetComponent<Zumbi_IA>());

			if(DeadSond.Length > 0)
			{
				// Uses the remainder of a 0–99 roll to pick a death sound; with 3 clips, a roll of
				// 47 picks clip 2.
				AudioClip randomDead = DeadSond[Random.Range(0,100)%DeadSond.Length];
				AudioController.New(randomDead, transform.position, 1, true);
			}
		}
	}
	public GameObject findEnemy(float areaFind)
	{
		GameObject inimigo = null;

		// A sphere cast with zero travel distance, so only colliders inside the sphere around the
		// monster are considered.
		RaycastHit[] hits = Physics.SphereCastAll(transform.position, areaFind, transform.forward, 0);
		for(int i = 0; i < hits.Length; i++)
		{
			GameObject hit = hits[i].transform.gameObject;
			if(hit != gameObject)
			{
				if(hit.GetComponent<PlayerController>())
				{
					inimigo = hit;
					// Setting i to the array length ends the loop at the first player found.
					i = hits.Length;
				}
			}
        }

		return inimigo;
	}
	public bool AplicarAtack(int dano, float angleHit, float areaHit)
	{
		bool hited = false;
		
		RaycastHit[] hits = Physics.SphereCastAll(transform.position, areaHit, transform.forward, 0);
		for (int i = 0; i < hits.Length; i++)
		{
			GameObject hit = hits[i].transform.gameObject;
			if(hit.GetComponent<PlayerController>())
			{
				Vector3 diference = hit.transform.position - transform.position;
				diference.y = 0;

				// Only players within angleHit degrees of eixoRot's facing, measured on the
				// horizontal plane, are hit; an angleHit of 45 gives a 90° cone.
				if(Vector3.Angle(diference, eixoRot.transform.forward) < angleHit)
				{
					hit.GetComponent<PlayerController>().AplicHit(dano);
					hited = true;
					// Damage goes to at most one player per attack.
					i = hits.Length;
                }
			}
        }
		
		return hited;
	}
}
