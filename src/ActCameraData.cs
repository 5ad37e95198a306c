/*
 * Holds one camera setup in 21 public fields. They are filled either by the full constructor or by
 * Copy from another instance, and unlike the binary data classes beside it, this class has no read
 * or write methods.
 */
using System;

//---------------------------------------
// カメラ初期設定データ
//---------------------------------------
[Serializable]
public class ActCameraData {
    public ACT_CAMERA_TYPE type;
    public float rate;
    public float dist;
    public float height;
    public float yoko;
    public float okuyuki;
    public float fovy_deg;
    public float angle_x;
    public float angle_y;
    public float angle_z;
    public float pos_x;
    public float pos_y;
    public float pos_z;

    public ACT_CAM_MOT_ID cmt_id;

    public int time;
    public int end_minus_time;          // 終了何フレーム前にスタートするかの情報
    public ACT_CAMERA next_id;

    public int head_2d;                 // 頭に合わせられた2Dのカバー
    public int kosi_2d;                 // 腰に合わせられた2Dのカバー

    public float shift_lim_top;
    public float shift_lim_bottom;

    /// <summary>
    /// Leaves every field at its default, so callers must set the fields or call Copy before using
    /// the instance.
    /// </summary>
    public ActCameraData() {
    }
    /// <summary>
    /// Each parameter is stored in the field of the same name, with nothing checked or adjusted.
    /// </summary>
    public ActCameraData(
        ACT_CAMERA_TYPE _type,
        float _rate,
        float _dist,
        float _height,
        float _yoko,
        float _okuyuki,
        float _fovy_deg,
        float _angle_x,
        float _angle_y,
        float _angle_z,
        float _pos_x,
        float _pos_y,
        float _pos_z,
        ACT_CAM_MOT_ID _cmt_id,
        int _time,
        int _end_minus_time,
        ACT_CAMERA _next_id,
        int _head_2d,
        int _kosi_2d,
        float _shift_lim_top,
        float _shift_lim_bottom
    ) {
        type = _type;
        rate = _rate;
        dist = _dist;
        height = _height;
        yoko = _yoko;
        okuyuki = _okuyuki;
        fovy_deg = _fovy_deg;
        angle_x = _angle_x;
        angle_y = _angle_y;
        angle_z = _angle_z;
        pos_x = _pos_x;
        pos_y = _pos_y;
        pos_z = _pos_z;
        cmt_id = _cmt_id;
        time = _time;
        end_minus_time = _end_minus_time;
        next_id = _next_id;
        head_2d = _head_2d;
        kosi_2d = _kosi_2d;
        shift_lim_top = _shift_lim_top;
        shift_lim_bottom = _shift_lim_bottom;
    }
    /// <summary>
    /// Overwrites this instance in place with all 21 fields of camera, so every holder of this
    /// reference sees the new values. camera must not be null, and a field added to the class keeps
    /// its old value after Copy unless it is also assigned here.
    /// </summary>
    public void Copy( ActCameraData camera ) {
        type = camera.type;
        rate = camera.rate;
        dist = camera.dist;
        height = camera.height;
        yoko = camera.yoko;
        okuyuki = camera.okuyuki;
        fovy_deg = camera.fovy_deg;
        angle_x = camera.angle_x;
        angle_y = camera.angle_y;
        angle_z = camera.angle_z;
        pos_x = camera.pos_x;
        pos_y = camera.pos_y;
        pos_z = camera.pos_z;
        cmt_id = camera.cmt_id;
        time = camera.time;
        end_minus_time = camera.end_minus_time;
        next_id = camera.next_id;
        head_2d = camera.head_2d;
        kosi_2d = camera.kosi_2d;
        shift_lim_top = camera.shift_lim_top;
        shift_lim_bottom = camera.shift_lim_bottom;
    }
};
