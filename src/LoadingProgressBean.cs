/*
 * Read-only carrier for a loading progress value, created only through FromProgress and sent as
 * the data of LoadingProgressChanged notifications.
 */
using UnityEngine;

public class LoadingProgressBean : Object {

    private float progress;

    public float Progress {
        get {
            return progress;
        }
        private set {
            progress = value;
        }
    }

    private LoadingProgressBean () {}

    public static LoadingProgressBean FromProgress (float progress) {
        return new LoadingProgressBean() {
            Progress = progress
        };
    }

}
