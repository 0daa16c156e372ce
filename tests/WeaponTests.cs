/*
 * Tests for the weapon controller, its equip components and the radar trigger and switchers, each
 * built by hand on new GameObjects with time advanced through Host. Equip loads prefabs from
 * Resources into a ManualEquip. Add deactivates the holder and passes its name/value pairs to
 * Kit.Add. Shooting and Shot read back which slots fire and each slot's first shot object.
 */
using System.Collections.Generic;
using System.Linq;
using PathologicalGames;
using UnityEngine;
using Xunit;

public class WeaponTests : GameTest
{
    /// <summary>
    /// Lists, in ascending order, the index of every weapon whose isShooting is true, so a result
    /// such as {5} means only index 5 fires.
    /// </summary>
    static int[] Shooting(WeaponController c) => Enumerable.Range(0, c.weaponList.Count).Where(i => c.weaponList[i].isShooting).ToArray();
    /// <summary>
    /// Expects the slot's ubhCtrl to hold at least one shot in _ShotList.
    /// </summary>
    static UbhBaseShot Shot(WeaponController c, int index) => c.weaponList[index].ubhCtrl._ShotList[0]._ShotObj;

    static WeaponController Equip(params string[] weapons)
    {
        var equip = new GameObject("Player").AddComponent<ManualEquip>();
        equip.weaponControl = equip.gameObject.AddComponent<WeaponController>();
        // Each name is a Resources path, and the order given becomes the slot order in weaponList.
        equip.enemyWeaponList = weapons.Select(w => Resources.Load<GameObject>(w).GetComponent<WeaponShooter>()).ToList();
        equip.EquipWeapon();
        return equip.weaponControl;
    }

    static T Add<T>(GameObject holder, params (string, object)[] fields) where T : Component
    {
        holder.SetActive(false);
        return Kit.Add<T>(holder, fields);
    }

    [Fact]
    public void AutoEquipEquipsTheInventoryWeaponsFromResourcesAndFiresBySlot()
    {
        InventoryData.Bought("Spread", "Steve");
        InventoryData.Equip("Spread", true, "Steve");
        InventoryData.Bought("Mech_Missiles", "Mech");
        InventoryData.Equip("Mech_Missiles", true, "Mech");
        var player = new GameObject("Player");
        var controller = player.AddComponent<WeaponController>();
        var equip = Add<AutoEquip>(player, ("weaponController", controller), ("weaponGroups", new List<string> { "Steve", "Mech" }));
        Host.Frame();
        Assert.IsType<UbhRandomShot>(Shot(controller, 0));
        Assert.IsType<UbhLinearLockOnShot>(Shot(controller, 1));
        Assert.Same(player.transform, controller.weaponList[1].transform.parent);
        controller.StartShootWeapon(1);
        Host.Frame();
        Assert.Equal(new[] { 1 }, Shooting(controller));
        // After one frame of firing slot 1, exactly one bullet exists.
        Assert.Single(Object.FindObjectsOfType<UbhBullet>());
        // A second Equip call still leaves two weapons, not four.
        equip.Equip();
        Assert.Equal(2, controller.weaponList.Count);
    }

    [Fact]
    public void SlotsCountFromTheSetATimedShotEndsItsSlotAndOutOfRangeEndsAreIgnored()
    {
        // Six copies fill indices 0 to 5.
        WeaponController controller = Equip(Enumerable.Repeat("Steve/Default", 6).ToArray());
        controller.SwitchSet(1);
        // In set 1, slot 2 resolves to index 5, and the 0.5 s limit ends it between 0.45 s and
        // 0.55 s.
        controller.StartShootWeapon(2, 0.5f);
        Assert.Equal(new[] { 5 }, Shooting(controller));
        Host.Seconds(0.45f);
        Assert.Equal(new[] { 5 }, Shooting(controller));
        Host.Seconds(0.1f);
        Assert.Empty(Shooting(controller));
        Add<DemoShootButton>(controller.gameObject, ("controller", controller)).ShootOne();
        // ShootOne leaves index 3 firing, and ending slot 3 does not stop it.
        controller.EndShootWeaponAt(3);
        Assert.Equal(new[] { 3 }, Shooting(controller));
        // The node overload writes only an angle it is given into the set's shots.
        controller.StartShootWeapon(1, new List<Transform>());
        // Set 1, slot 1 is index 4, which keeps 180 when no angle is passed.
        Assert.Equal(180f, ((UbhLinearShot)Shot(controller, 4))._Angle);
        controller.StartShootWeapon(1, new List<Transform>(), 90f);
        Assert.Equal(90f, ((UbhLinearShot)Shot(controller, 4))._Angle);
    }

    [Fact]
    public void RadarTriggerAimsSlotOneAtTheFirstLockedTargetOnceAndIdleStopsAll()
    {
        WeaponController controller = Equip("Steve/Default", "Mech/Mech_Missiles");
        var fire = new GameObject("Radar").AddComponent<EventFireController>();
        var trigger = Add<RadarWeaponTrigger>(fire.gameObject, ("weapon", controller), ("fire", fire));
        var targets = new[] { new Target(new GameObject("First").transform), new Target(new GameObject("Second").transform) };
        // Only the first of the two raised targets becomes the lock-on target of slot 1.
        fire.RaiseFire(targets.ToList());
        trigger.OnReleased();
        Assert.Same(targets[0].transform, ((UbhLinearLockOnShot)Shot(controller, 1))._TargetTransform);
        Assert.Equal(new[] { 1 }, Shooting(controller));
        // Slot 1 stops after about a second, and a second release does not restart it.
        Host.Seconds(1.05f);
        Assert.Empty(Shooting(controller));
        trigger.OnReleased();
        Assert.Empty(Shooting(controller));

        controller.StartShootWeapon(0);
        // An idle update stops slot 0 as well, though that slot was started directly.
        fire.RaiseIdleUpdate();
        Assert.Empty(Shooting(controller));
    }

    [Fact]
    public void RadarSwitcherAndManagerKeepOnlyTheChosenRadarOn()
    {
        var radars = Enumerable.Range(0, 3).Select(i => new GameObject("Radar" + i).transform).ToList();
        // Gives one digit per radar, 1 if active, e.g. "011".
        string On() => string.Concat(radars.Select(r => r.gameObject.activeSelf ? 1 : 0));
        var manager = Add<RadarManager>(new GameObject("Manager"), ("radars", radars));
        var switcher = Add<RadarWeaponSwitcher>(new GameObject("Switcher"), ("radars", radars));
        manager.TurnOnRadar(1, true);
        // Enabling 2 turns off 0, which the switcher enabled, but leaves on 1, which the manager
        // turned on, and DisableRadar then clears only 2.
        switcher.EnableRadar(0);
        switcher.EnableRadar(2);
        Assert.Equal("011", On());
        switcher.DisableRadar();
        Assert.Equal("010", On());
    }
}
