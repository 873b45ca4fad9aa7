/*
 * Mirrors the boss's health in a GUITexture bar. Start records the full width and health; each
 * time health drops, Update shrinks the bar in proportion and flashes it red and green.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class BossLifeUpdate : MonoBehaviour
{
	public Boss1Update boss1;

	public bool animating;

	public float prevHealth;

	public float maxHealth;

	public float texMaxLen;

	public BossLifeUpdate(){}


	public virtual void Start()
	{
		texMaxLen=guiTexture.pixelInset.width;
		maxHealth=boss1.health;
		prevHealth=boss1.health;
	}


	public virtual void Update()
	{
		if(boss1.health<prevHealth)
		{
			prevHealth=boss1.health;
			Rect inset=guiTexture.pixelInset;
			// Width scales linearly, so 200 pixels at 15 of 20 health gives 150. Rises in health
			// are not shown.
			inset.width=texMaxLen*boss1.health/maxHealth;
			guiTexture.pixelInset=inset;
			if(!(animating))
			{
				StartCoroutine("HitAnimation");
			}
		}
	}


	public virtual IEnumerator HitAnimation()
	{
		animating=true;
		guiTexture.color=Color.red;
		yield return new WaitForSeconds(0.2f);
		guiTexture.color=Color.green;
		yield return new WaitForSeconds(0.2f);
		guiTexture.color=Color.red;
		yield return new WaitForSeconds(0.2f);
		guiTexture.color=Color.green;
		animating=false;
	}
}
