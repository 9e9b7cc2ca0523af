/*
 * Carries current energy, maximum energy and last refresh time as optional int32 varints. A zero
 * is never written, so the receiver reads zero both when the sender set it and when the field was
 * missing.
 */
namespace net_pb
{
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"S2CRefreshPveTower")]
  public partial class S2CRefreshPveTower : global::ProtoBuf.IExtensible
  {
    private int _pve_tower_cur_energy;
    /// <summary>
    /// Nothing here ties current energy to the maximum, so a current value above
    /// pve_tower_max_energy decodes exactly as sent.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = false, Name=@"pve_tower_cur_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pve_tower_cur_energy
    {
      get { return _pve_tower_cur_energy; }
      set { _pve_tower_cur_energy = value; }
    }

    private int _pve_tower_max_energy;
    [global::ProtoBuf.ProtoMember(2, IsRequired = false, Name=@"pve_tower_max_energy", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pve_tower_max_energy
    {
      get { return _pve_tower_max_energy; }
      set { _pve_tower_max_energy = value; }
    }

    private int _pve_tower_last_refresh_time;
    /// <summary>
    /// Stored as a 32-bit int, so any time sent here must fit the int range. A value of zero is
    /// omitted when serialized.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"pve_tower_last_refresh_time", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    [global::System.ComponentModel.DefaultValue(default(int))]
    public int pve_tower_last_refresh_time
    {
      get { return _pve_tower_last_refresh_time; }
      set { _pve_tower_last_refresh_time = value; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
