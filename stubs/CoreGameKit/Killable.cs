// Stand-in for Core GameKit's Killable: hit points, damage unless invincible, death (despawn) at zero or after the death timer.
using System.Collections;
using UnityEngine;

namespace DarkTonic.CoreGameKit
{
    public class Killable : MonoBehaviour
    {
        public int hitPoints = 1;
        // Core GameKit's "sync H.P. variable": when set, current hit points are written into this world variable.
        public string hitPointsWorldVariable;
        public bool isInvincible;
        public float timerDeathSeconds = 1f;

        private int currentHitPoints;

        public bool IsDead { get; private set; }

        public int CurrentHitPoints
        {
            get { return currentHitPoints; }
            set
            {
                currentHitPoints = value;
                if (!string.IsNullOrEmpty(hitPointsWorldVariable))
                {
                    WorldVariableTracker.GetWorldVariable(hitPointsWorldVariable).CurrentIntValue = value;
                }
            }
        }

        private void Awake()
        {
            currentHitPoints = hitPoints;
        }

        private void OnSpawned()
        {
            IsDead = false;
            currentHitPoints = hitPoints;
        }

        public void TakeDamage(int damagePoints)
        {
            if (IsDead || isInvincible)
            {
                return;
            }
            CurrentHitPoints = Mathf.Max(0, currentHitPoints - damagePoints);
            if (currentHitPoints == 0)
            {
                Die();
            }
        }

        public void StartDeathTimer()
        {
            StartCoroutine(DeathTimer());
        }

        private IEnumerator DeathTimer()
        {
            yield return new WaitForSeconds(timerDeathSeconds);
            Die();
        }

        private void Die()
        {
            if (IsDead)
            {
                return;
            }
            IsDead = true;
            Debug.Log("Killable died: " + name);
            PoolBoss.Despawn(transform);
        }
    }
}
