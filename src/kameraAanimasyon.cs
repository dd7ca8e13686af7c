/*
 * Gives the camera a short bump effect when this body hits anything not tagged zemin. Alev is
 * spawned at every contact point on each such hit and on each physics step the contact lasts.
 */
using System;
using UnityEngine;

[Serializable]
public class kameraAanimasyon : MonoBehaviour
{
	public GameObject kamera;

	public float saniye = 0.2f;

	public int animasyonOynat;

	public GameObject Alev;

	public virtual void OnCollisionEnter(Collision collision)
	{
		if (collision.collider.tag != "zemin")
		{
			// A new hit restarts phase 1 without resetting saniye.
			animasyonOynat = 1;
			if (collision.transform != transform && collision.contacts.Length != 0)
			{
				for (int i = 0; i < collision.contacts.Length; i++)
				{
					Instantiate(Alev, collision.contacts[i].point, Quaternion.identity);
				}
			}
		}
	}

	public virtual void OnCollisionStay(Collision collision)
	{
		if (collision.collider.tag != "zemin" && collision.transform != transform && collision.contacts.Length != 0)
		{
			for (int i = 0; i < collision.contacts.Length; i++)
			{
				Instantiate(Alev, collision.contacts[i].point, Quaternion.identity);
			}
		}
	}

	/// <summary>
	/// Phase 1 runs 0.2 s, widening the field of view by 20 per second (about +4) and raising the
	/// camera 1 unit per second. Phase 2 runs 0.4 s, narrowing it by 10 per second (about -4) and
	/// lowering the camera 0.2 per second. The field of view is then set to 67.
	/// </summary>
	public virtual void Update()
	{
		if (animasyonOynat == 1)
		{
			saniye -= Time.deltaTime;
			kamera.GetComponent<Camera>().fieldOfView += Time.deltaTime * 20f;
			Vector3 position = kamera.transform.position;
			position.y += Time.deltaTime;
			kamera.transform.position = position;
		}
		if (animasyonOynat == 2)
		{
			saniye -= Time.deltaTime;
			kamera.GetComponent<Camera>().fieldOfView -= Time.deltaTime * 10f;
			Vector3 position = kamera.transform.position;
			position.y -= Time.deltaTime / 5f;
			kamera.transform.position = position;
		}
		if (saniye < 0f && animasyonOynat == 1)
		{
			saniye = 0.4f;
			animasyonOynat = 2;
		}
		if (saniye < 0f && animasyonOynat == 2)
		{
			animasyonOynat = 0;
			kamera.GetComponent<Camera>().fieldOfView = 67f;
			saniye = 0.2f;
		}
	}
}
