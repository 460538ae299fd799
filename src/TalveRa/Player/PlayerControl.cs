using Spine;
using Spine.Unity;
using UnityEngine;

namespace TalveRa.Player
{
    /// <summary>
    /// The player at the defence line: holds the equipped guns and explosives, aims and shoots where the screen is
    /// tapped, plays its animations, and loses the mission when its health runs out.
    /// </summary>
    public class PlayerControl : SingletonMono<PlayerControl>
    {
        public bool isStart;
        public float health;
        public float maxHealth = 100f;
        public Vector3 targetAimPos;
        public WeaponController weaponController;
        public ExplosiveController explosiveController;
        public Transform weaponHold;
        public Transform explosiveHold;
        public Vector3 throwItemPos;
        public SkeletonAnimation anim;
        public string throwAnimation = "Throw";
        [System.NonSerialized]
        public string currentGunImage;

        /// <summary>Arms the player with what is equipped now; calling it again re-arms from scratch.</summary>
        public void InitPlayer()
        {
            foreach (WeaponBehaviour weapon in weaponController.lsWeapon)
            {
                Destroy(weapon.transform.parent.gameObject);
                Destroy(weapon.clipBullet.gameObject);
            }
            foreach (ButtonChangeGun button in weaponController.listButtonChangeGun)
            {
                Destroy(button.gameObject);
            }
            foreach (ExplosiveBehaviour explosive in explosiveController.lsItem)
            {
                Destroy(explosive.itemDragButton.gameObject);
                Destroy(explosive.gameObject);
            }
            weaponController.lsWeapon.Clear();
            weaponController.listButtonChangeGun.Clear();
            weaponController.currentWeapon = null;
            explosiveController.lsItem.Clear();

            gameObject.SetActive(true);
            health = maxHealth;
            weaponController.Setup();
            explosiveController.Setup();
            SetMuzzle();
            isStart = true;
        }

        public void OnTaptoShoot(Vector3 pos, bool isFire)
        {
            targetAimPos = pos;
            if (weaponController.currentWeapon != null)
            {
                weaponController.Shoot(pos, isFire);
            }
        }

        void LateUpdate()
        {
            SetMuzzle();
        }

        /// <summary>The current gun fires from the muzzle bone named by the gun.</summary>
        private void SetMuzzle()
        {
            WeaponBehaviour weapon = weaponController.currentWeapon;
            if (weapon == null) return;
            Bone muzzle = anim.skeleton.FindBone(weapon.nameHeadGun);
            weapon.posSpawnBullet = anim.transform.TransformPoint(new Vector3(muzzle.WorldX, muzzle.WorldY, 0f));
        }

        public void Shoot()
        {
            anim.state.SetAnimation(0, weaponController.currentWeapon.nameShootAnim, false);
        }

        public void Reload()
        {
            anim.state.SetAnimation(0, weaponController.currentWeapon.nameReloadAnim, false);
        }

        public void OnIdle()
        {
            anim.state.SetAnimation(0, weaponController.currentWeapon.nameIdleAnim, true);
        }

        public void OnUsingItem()
        {
            anim.state.SetAnimation(0, throwAnimation, false);
        }

        public void ChangeGun(string nameImageGun, bool isUseAnimation)
        {
            currentGunImage = nameImageGun;
            SetMuzzle();
            if (isUseAnimation)
            {
                OnIdle();
            }
        }

        public void PlayerGetHit(float damage)
        {
            if (!isStart) return;
            health = Mathf.Max(0f, health - damage);
            SingletonMono<IngameUi>.instance.UpdateHpUI();
            if (health <= 0f)
            {
                isStart = false;
                LoseMission();
            }
        }

        /// <summary>The mission stops and the result shows a defeat.</summary>
        private void LoseMission()
        {
            int score = SingletonMono<IngameUi>.instance.scoreInGame;
            if (SingletonMono<GameManager>.instance.isDailyMission)
            {
                SingletonMono<ControlDailyMission>.instance.Restart();
            }
            else if (SingletonMono<ControlMissionManager>.instance != null)
            {
                SingletonMono<ControlMissionManager>.instance.Restart();
            }
            DialogManager.Show(DialogIndex.ResultDialog, new ResultDialogParam(false, score));
        }
    }
}
