/*
 * Player body for a collision death. On Play it removes the parent's Rigidbody and turns off its
 * collider, then pushes itself up and backward with spin. It removes its own Rigidbody once it
 * drops below y -10.
 */
using UnityEngine;

public class CollisionDeathBody : PlayerBody
{
  private void Update()
  {
    if (transform.position.y < -10)
    {
      Destroy(GetComponent<Rigidbody>());
    }
  }

  public override void Play(PlayerBody beforeBody)
  {
    base.Play(beforeBody);
    Destroy(_parent.GetComponent<Rigidbody>());
    _parent.GetComponent<Collider>().enabled = false;
    GetComponent<Rigidbody>().AddForce(new Vector3(0, 500, -200));
    GetComponent<Rigidbody>().AddTorque(new Vector3(-10, 0, 0));
  }

  public override Player.BodyType GetBodyType()
  {
    return Player.BodyType.CollisionDeath;
  }
}
