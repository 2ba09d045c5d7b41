/*
 * Spawns the car saved in player prefs when the scene wakes, then points the camera at it.
 */
using UnityEngine;

public class PlayerSpawner : MonoBehaviour
{
    public GameObject[] _player_cars;
    public Transform[] _spawnPos;
    public int selectedCar;
    public RCC_Camera RccCamera;

    private void Awake()
    {
        selectedCar = PlayerPrefs.GetInt(Constant.SelectedCar);
        SpawnPlayer(selectedCar);
    }

    public void SpawnPlayer(int SelectedCar)
    {
        // The same index selects both the car and its spawn point, so both arrays must line up.
        Instantiate(_player_cars[SelectedCar], _spawnPos[SelectedCar].position, _spawnPos[SelectedCar].rotation);
        RccCamera.SetCameraTarget();
    }

}
