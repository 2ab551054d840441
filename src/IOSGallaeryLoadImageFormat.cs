/*
 * Image format for gallery loads: PNG is 0 and JPEG is 1.
 */
using UnityEngine;

public enum IOSGallaeryLoadImageFormat  {
    PNG  = 0,
    JPEG = 1
};
