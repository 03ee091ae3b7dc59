/*
 * An empty protobuf message at position 2 of LoginReflection's descriptor, after HeartBeat and
 * Login. It declares no fields, so it writes zero bytes, every instance equals every other and
 * hashes to 1. Parsing skips each field it reads.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace Msg {

  public sealed class PlayerBaseInfo : pb::IMessage<PlayerBaseInfo> {
    private static readonly pb::MessageParser<PlayerBaseInfo> _parser = new pb::MessageParser<PlayerBaseInfo>(() => new PlayerBaseInfo());
    public static pb::MessageParser<PlayerBaseInfo> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return LoginReflection.Descriptor.MessageTypes[2]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerBaseInfo() {
    }

    /// <summary>
    /// There are no fields to copy, but Clone still gives a distinct object.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public PlayerBaseInfo(PlayerBaseInfo other) : this() {
    }

    public PlayerBaseInfo Clone() {
      return new PlayerBaseInfo(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as PlayerBaseInfo);
    }

    /// <summary>
    /// Any non-null instance counts as equal, since no field can tell two apart.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(PlayerBaseInfo other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Emits no bytes, so CalculateSize must return 0 to agree.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(PlayerBaseInfo other) {
      if (other == null) {
        return;
      }
    }

    /// <summary>
    /// Skips every tag until ReadTag returns 0 at end of input; incoming data is discarded, not
    /// stored.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
        }
      }
    }

  }

}
