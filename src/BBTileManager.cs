/*
 * Animates a shared material by swapping its main texture among three tiles. Start sets tile 1 and
 * waits _InitialDelay; each ToggleTile then waits _TimeGap, applies the tile for currentNo and
 * starts the next ToggleTile, looping for the component's life.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BBTileManager : MonoBehaviour {

    public bool IsTileAlways;

    public Material _Mat;
    public Texture _Normal, _Tile1, _Tile2, _Tile3;
    public float _TimeGap, _InitialDelay;
    int currentNo;
    float mfTimer;

    void Awake() {
    }

    IEnumerator Start() {
        _Mat.mainTexture = _Tile1;
        currentNo = 1;
        yield return new WaitForSeconds(_InitialDelay);
        StartCoroutine(ToggleTile());
    }

    IEnumerator ToggleTile() {
        yield return new WaitForSeconds(_TimeGap);
        if (currentNo == 1) {
            _Mat.mainTexture = _Tile1;
        }
        else if (currentNo == 2) {
            _Mat.mainTexture = _Tile2;
        }
        else if (currentNo == 3) {
            _Mat.mainTexture = _Tile3;
            // Reset to 0 so the increment returns to tile 1.
            currentNo = 0;
        }

        currentNo++;
        StartCoroutine(ToggleTile());
    }
}
