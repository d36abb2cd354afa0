/*
 * Turns the level subsystem into the fassade's level controls. It forwards level loading to the
 * level operations, exposes the level bounds and object list, and re-raises the level objects'
 * three events to its own subscribers. After each spawn or level load it asks the level objects
 * for the active player ship and hands it to the PlayerInput. PlayerInput sends its steering, item
 * and upgrade commands to that stored ship, so one of these methods must run before any such
 * command.
 */
using System.Collections.Generic;

using UnityEngine;

using Level;
using ObjectPool;
using UnityEditorFassade;

internal sealed partial class GameLevelControls : ILevelControls
{
    private readonly ILevelGeometry _LevelGeometry;
    private readonly ILevelOperations _LevelOperations;
    private readonly ILevelObjects _LevelObjects;
    private readonly ShopSystem.ISellItems _ItemSelling;
    private readonly ShopSystem.IItemTransactions _Transactions;
    private PlayerInput _PlayerInput;
    private IPlayerShip _PlayerShip;
    

    public GameLevelControls(PlayerInput playerInput, ILevelGeometry levelGeometry, ILevelOperations levelOperations,
                        ILevelObjects levelObjectsMgrInterface, ShopSystem.ISellItems itemSelling,
                        ShopSystem.IItemTransactions transaction)
    {
        _LevelGeometry = levelGeometry;
        _LevelOperations = levelOperations;
        _LevelObjects = levelObjectsMgrInterface;
        _ItemSelling = itemSelling;
        _Transactions = transaction;
        _PlayerInput = playerInput;

        // The three subscriptions share one method name, and the compiler picks the
        // HandleEverything overload whose parameters match each event's delegate type.
        _LevelObjects.AllMissionCriticalObjectsDestroyed += HandleEverything;
        _LevelObjects.LevelObjectSpawned += HandleEverything;
        _LevelObjects.LevelObjectDestroyed += HandleEverything;
    }

    //events

    public event LevelObjects.LevelObjectSpawnedEventHandler LevelObjectSpawned;
    public event LevelObjects.LevelObjectDestroyedEventHandler LevelObjectDestroyed;

    public event LevelObjects.AllMissionCriticalObjectsDestroyedEventHandler AllMissionCriticalObjectsDestroyed;

    //properties
    public UnityEngine.Vector3 LevelBounds
    {
        get { return _LevelGeometry.LevelBounds; }
    }

    public List<ILevelObject> LevelObjects
    {
        get { return _LevelObjects.GetLevelObjects(); }
    }

    //methods
    public void SpawnNewPlayerShip()
    {
        _LevelObjects.SpawnPlayerShip();
        // The ship is read back after spawning and passed on because PlayerInput keeps its own
        // reference and would otherwise still steer the previous one.
        _PlayerShip = _LevelObjects.GetActivePlayerShip();
        _PlayerInput.SetPlayerShip(_PlayerShip);
    }
    public void LoadFirstLevel()
    {
        _LevelOperations.LoadFirstLevel();
        _PlayerShip = _LevelObjects.GetActivePlayerShip();
        _PlayerInput.SetPlayerShip(_PlayerShip);
    }

    public void LoadNextLevel()
    {
        _LevelOperations.LoadNextLevel();
        _PlayerShip = _LevelObjects.GetActivePlayerShip();
        _PlayerInput.SetPlayerShip(_PlayerShip);
    }

    public void LoadMainMenue()
    {
        // Loads the scene by name through Unity's scene loading, and nothing in this class is
        // reset first.
        Application.LoadLevel("MainMenu");
    }

    // The level objects' events are raised again as this class's own.
    private void HandleEverything()
    {
        // A null delegate means nobody has subscribed, so the check keeps the relay from throwing.
        if (AllMissionCriticalObjectsDestroyed != null)
            AllMissionCriticalObjectsDestroyed();
    }

    private void HandleEverything(object sender, LevelObjectSpawnedEventArgs e)
    {
        if (LevelObjectSpawned != null)
            LevelObjectSpawned(sender, e);
    }

    private void HandleEverything(object sender, LevelObjectDestroyedEventArgs e)
    {
        if (LevelObjectDestroyed != null)
            LevelObjectDestroyed(sender, e);
    }
}
