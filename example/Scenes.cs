// Builds each scene of the build in code when it loads, wired as its scene file would be: every
// field that a script uses gets its object, named after the field (array items as Field[i]).
using System;
using System.Collections.Generic;
using System.Reflection;
using Invector.CharacterController;
using UnityEngine;
using UnityEngine.PostProcessing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] Names = { "MainMenu", "MainTown", "QuestLevel", "BossLevel", "Tutorial" };

    // How many items each array field holds.
    static readonly Dictionary<string, int> Lengths = new Dictionary<string, int>
    {
        { "LevelLocks", 10 }, { "AdPanels", 2 }, { "Swords", 12 }, { "SwordsLock", 12 }, { "EquipBtns", 12 },
        { "UnEquipBtns", 12 }, { "SwordImages", 12 }, { "StatPricesTxt", 4 }, { "StatButtons", 4 },
        { "HealthTracker", 5 }, { "StaminaTracker", 5 }, { "SpeedTracker", 5 }, { "DamageTracker", 5 },
        { "PlayHUDImages", 5 }, { "UnArmedColliders", 2 }, { "QuestLockPanels", 10 }, { "QuestLockBtns", 10 },
        { "QuestAcceptBtns", 10 }, { "QuestObjects", 10 }, { "QuestCompleteText", 10 }, { "QuestObjectivesText", 10 },
        { "RareSwordUnlock", 4 }, { "MyAdPanels", 2 }, { "NPCAnimChange", 2 }, { "ObjectsToTurnOn", 2 }
    };

    // Unity's build settings: the scene names by build index, each built as it loads.
    public static void Register()
    {
        SceneManager.scenesInBuild = Names;
        // A plain assignment, so it replaces any earlier handler; other handlers must be added
        // after this call.
        SceneManager.sceneLoaded = Build;
    }

    public static void Build(Scene scene)
    {
        // The menu scene is the only one without a player; every other index first gets the player
        // with its shop and wired fields.
        if (scene.buildIndex == 0)
        {
            MainMenuController menu = Script<MainMenuController>("MainMenuController");
            Wire(menu);
            menu.TutorialAnimator.enabled = false;
            return;
        }
        PlayerController player = Player();
        if (scene.buildIndex == 1)
        {
            player.IsSurvival = true;
            Script<LockOnManager>("LockOnManager").gameObject.SetActive(false);
            AttackStyleManager style = Script<AttackStyleManager>("AttackStyleManager");
            // The style manager is not wired; it shares the player's animator and its two anim
            // fields, and starts switched off like the lock-on manager.
            style.PlayerAnim = player.PlayerAnim;
            style.AnimSword = player.AnimSword;
            style.AnimUnarmed = player.AnimUnarmed;
            style.gameObject.SetActive(false);
        }
        else if (scene.buildIndex == 2)
        {
            LevelManager level = Level(player);
            level.IsNPCAnimChange = true;
            level.IsLootMission = true;
            level.TotalCoinsNumb = 3;
            // Wire made these two objects switched off; the quest level starts with them on.
            level.NPCExclamationMark.SetActive(true);
            level.LevelTalkButton.SetActive(true);
            DropItem drop = Script<DropItem>("DropItem");
            // Set before Wire, because Wire fills only fields that are still null: this keeps the
            // drop pointing at the scene's one LevelManager instead of a new empty one.
            drop.LevelTemp = level;
            Wire(drop);
            // CoinsPrefab was made by Wire as a switched-off object; as a prefab it leaves the
            // scene's objects and is switched on, and every clone copies the CoinPickup added to
            // it.
            Prefab(drop.CoinsPrefab).AddComponent<CoinPickup>();
            Wire(Script<ButtonTrigger>("ButtonTrigger"));
            Wire(Script<CameraHelper>("CameraHelper"));
        }
        else if (scene.buildIndex == 3)
        {
            LevelManager level = Level(player);
            level.IsBossLevel = true;
            level.IsBossCutscene = true;
            Wire(Script<LastBossCutsceneTrigger>("LastBossCutsceneTrigger"));
        }
        else if (scene.buildIndex == 4)
        {
            TutorialManager tutorial = Script<TutorialManager>("TutorialManager");
            // As with the drop's level, set before Wire so the tutorial uses the scene's
            // PlayerController.
            tutorial.PlayTemp = player;
            Wire(tutorial);
            // Wire left the AI's tag list empty; one tag is added, which the screen then shows as
            // detects Nothing.
            tutorial.AITemp.tagsToDetect.Add("Nothing");
            // Wire made all of these switched off; the tutorial starts with them on.
            foreach (GameObject shown in new[] { tutorial.Shopkeeper, tutorial.ShopkeeperTalkPanel, tutorial.CutscenePanel, tutorial.JoystickIndicator, tutorial.AttackIndicator, tutorial.SPAttackIndicator, tutorial.PlayerIconIndicator })
            {
                shown.SetActive(true);
            }
        }
    }

    // The player, tagged Player, and the PlayerController, tagged Master, with its HUD and menus.
    static PlayerController Player()
    {
        // Tagged Player so the start's commands find it, with a Collider to pass in trigger
        // messages.
        GameObject body = new GameObject("Player");
        body.tag = "Player";
        body.AddComponent<Collider>();
        PlayerController player = Script<PlayerController>("PlayerController");
        player.gameObject.tag = "Master";
        player.Player = body;
        // The Animator sits on the body, the object the anim command finds by its tag.
        player.PlayerAnim = body.AddComponent<Animator>();
        player.controllerTemp = body.AddComponent<vThirdPersonController>();
        player.combactTemp = body.AddComponent<vMeleeManager>();
        // The shop and its prices exist before Wire(player) runs, so the player keeps this shop
        // instead of getting an empty one.
        player.ShopScript = Script<ShopManager>("ShopScript");
        // Twelve prices, one for each of the twelve Swords slots that Lengths gives.
        player.ShopScript.ItemPrices = new[] { 300, 400, 500, 600, 800, 1000, 1200, 1500, 1800, 2500, 3000, 3500 };
        Wire(player.ShopScript);
        player.tc = ScriptableObject.CreateInstance<TimeControlSO>();
        player.HealthPrice = 1000;
        player.StaminaPrice = 800;
        player.SpeedPrice = 600;
        player.CoolPrice = 1200;
        player.FailedMessage = "Quest Failed";
        player.CompletedMessage = "Quest Completed";
        // Cheaper swords wear faster: 4, 8 or 16 hits before they break.
        player.SwordDamageReduction = new[] { 0.25f, 0.25f, 0.25f, 0.25f, 0.125f, 0.125f, 0.125f, 0.125f, 0.125f, 0.0625f, 0.0625f, 0.0625f };
        player.QuestObjectives = new[]
        {
            "Defeat the bandits at the river", "Defeat the bandit chief", "Find the lost coins in the forest",
            "Defeat the ogre of the bridge", "Clear the mine of thieves", "Defeat the mine's guardian",
            "Take back the village's gold", "Defeat the dark knight", "Free the temple", "Defeat the demon lord"
        };
        // Wire runs after every preset above, so it fills only the object fields and arrays still
        // empty.
        Wire(player);
        foreach (GameObject unlock in player.RareSwordUnlock)
        {
            unlock.SetActive(true);
        }
        // The bloom camera gets the post-processing behaviour so the screen reports it on or off,
        // then is switched on.
        player.bloomCam.AddComponent<PostProcessingBehaviour>();
        player.bloomCam.SetActive(true);
        player.SwordHealth.AddComponent<Image>();
        player.SwordHealthBG.AddComponent<Image>();
        // Each of the twelve swords, all off from Wire, gets a weapon, a trail and a hilt child
        // holding a blade, such as Swords[0] hilt and Swords[0] blade; under an off sword these
        // are not active in the scene either.
        foreach (GameObject sword in player.Swords)
        {
            sword.AddComponent<vMeleeWeapon>();
            sword.AddComponent<MeleeWeaponTrail>();
            GameObject hilt = new GameObject(sword.name + " hilt");
            hilt.transform.SetParent(sword.transform);
            new GameObject(sword.name + " blade").transform.SetParent(hilt.transform);
        }
        Prefab(player.Special1Prefab);
        Prefab(player.Special2Prefab);
        return player;
    }

    // A level that clears after three kills, sharing the player's joystick.
    static LevelManager Level(PlayerController player)
    {
        LevelManager level = Script<LevelManager>("LevelManager");
        // Set before Wire so the level shares the player's controller and joystick rather than new
        // ones.
        level.PlayerTemp = player;
        level.Joystick = player.Joystick;
        level.NumbofEnemies = 3;
        Wire(level);
        return level;
    }

    static T Script<T>(string name) where T : Component
    {
        return new GameObject(name).AddComponent<T>();
    }

    // A prefab is an asset, not a scene object: only its clones are in the scene.
    static GameObject Prefab(GameObject prefab)
    {
        // Out of Engine.Objects, the prefab is never read by the screen nor found by name;
        // switched on, its clones start on too, since cloning copies activeSelf.
        Engine.Objects.Remove(prefab);
        prefab.SetActive(true);
        return prefab;
    }

    // Gives each public reference field of the script that is still empty its own object, as the
    // inspector would; plain objects start switched off, UI parts and components on.
    static void Wire(Component script)
    {
        foreach (FieldInfo field in script.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            // Fields that already hold something, or that carry HideInInspector, are left as they
            // are.
            if (field.GetValue(script) != null || field.IsDefined(typeof(HideInInspector)))
            {
                continue;
            }
            // Only arrays and single fields of Unity object types are filled; numbers, strings and
            // their arrays stay as set.
            if (type.IsArray && typeof(UnityEngine.Object).IsAssignableFrom(type.GetElementType()))
            {
                // An array field missing from Lengths throws KeyNotFoundException; Swords, for
                // example, becomes twelve switched-off objects named Swords[0] to Swords[11].
                Array items = Array.CreateInstance(type.GetElementType(), Lengths[field.Name]);
                for (int i = 0; i < items.Length; i++)
                {
                    items.SetValue(Make(type.GetElementType(), field.Name + "[" + i + "]"), i);
                }
                field.SetValue(script, items);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                field.SetValue(script, Make(type, field.Name));
            }
        }
    }

    static UnityEngine.Object Make(Type type, string name)
    {
        if (type == typeof(GameObject))
        {
            GameObject made = new GameObject(name);
            made.SetActive(false);
            return made;
        }
        if (typeof(Component).IsAssignableFrom(type))
        {
            return new GameObject(name).AddComponent(type);
        }
        // Anything else, such as a ScriptableObject, is made through its parameterless constructor
        // and named after the field; a type without one throws.
        UnityEngine.Object asset = (UnityEngine.Object)Activator.CreateInstance(type);
        asset.name = name;
        return asset;
    }
}
