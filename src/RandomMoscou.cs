/*
 * Spawns cars without end. A coroutine started once in Start waits a random time, then picks a
 * prefab from the first three in imgCarro and a spawn point from the first two in posSpawnCarro.
 * It creates the car there under the object tagged "asfalto". posImgCarro keeps the last sprite
 * index between loops.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class RandomMoscou : MonoBehaviour
{
    [SerializeField] private GameObject[] imgCarro;
    [SerializeField] private Transform[] posSpawnCarro;

    float rndtempoCarro;
    int posImgCarro;

    void Start()
    {
        StartCoroutine("LancarCarro");
    }

    IEnumerator LancarCarro()
    {
        while (true)
        {
            rndtempoCarro = Random.Range(0, 5.5f);
            yield return new WaitForSeconds(Random.Range(2.5f, rndtempoCarro));

            int posSprite = Random.Range(0, 3);
            // A repeat of the last sprite gets one reroll, and the rerolled sprite is the one spawned.
            if (posImgCarro == posSprite)
            {
                posSprite = Random.Range(0, 3);
                posImgCarro = posSprite;
            }
            else
            {
                posImgCarro = posSprite;
            }

            int posSpawn = Random.Range(0, 2);
            GameObject carro = Instantiate(imgCarro[posImgCarro], posSpawnCarro[posSpawn].transform.position, Quaternion.identity);
            // Because worldPositionStays is false, the spawn position is read as local coordinates
            // of the asfalto transform.
            carro.transform.SetParent(GameObject.FindGameObjectWithTag("asfalto").transform, false);
        }
    }
}
