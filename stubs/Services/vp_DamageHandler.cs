// Stand-in for Ultimate FPS's vp_DamageHandler (not available here): health that Damage lowers, Die at 0.
using UnityEngine;

public class vp_DamageHandler : MonoBehaviour
{
	public float MaxHealth = 1.0f;
	public float m_CurrentHealth;

	protected virtual void Awake()
	{
		m_CurrentHealth = MaxHealth;
	}

	public virtual void Damage(float damage)
	{
		m_CurrentHealth -= damage;
		if (m_CurrentHealth <= 0)
			Die();
	}

	/// <summary>Deactivates the object.</summary>
	public virtual void Die()
	{
		gameObject.SetActive(false);
	}
}
