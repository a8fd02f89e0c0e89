using UnityEngine;

/// <summary>
/// A projectile that flies straight ahead at its speed.
/// </summary>
public class Bullet : Projectile
{
    void Update()
    {
        transform.position += transform.forward * Time.deltaTime * Speed;
    }
}
