/*
 * Carries login details as a protobuf message, with four text fields and one integer, at position
 * 1 of LoginReflection's descriptor. WriteTo and CalculateSize visit the fields in field-number
 * order and leave out any field at its default (empty string or 0). MergeFrom(CodedInputStream)
 * assigns fields by wire tag until the input ends. MergeFrom(Login) copies only the other
 * message's non-default fields. Equals and GetHashCode use the same five fields.
 */
using pb = global::Google.Protobuf;
using pbr = global::Google.Protobuf.Reflection;
namespace Msg {

  public sealed class Login : pb::IMessage<Login> {
    private static readonly pb::MessageParser<Login> _parser = new pb::MessageParser<Login>(() => new Login());
    public static pb::MessageParser<Login> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return LoginReflection.Descriptor.MessageTypes[1]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Login() {
    }

    /// <summary>
    /// Copy constructor behind Clone; strings are immutable and the integer is a value, so the copy
    /// shares nothing that can change.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public Login(Login other) : this() {
      appId_ = other.appId_;
      appKey_ = other.appKey_;
      socialNetworkType_ = other.socialNetworkType_;
      userid_ = other.userid_;
      userName_ = other.userName_;
    }

    public Login Clone() {
      return new Login(this);
    }

    /// <summary>Field number for the "appId" field.</summary>
    public const int AppIdFieldNumber = 1;
    /// <summary>
    /// Starts as "" and the setter throws on null, so the Length checks below never meet null; the
    /// same holds for the other text fields.
    /// </summary>
    private string appId_ = "";
    public string AppId {
      get { return appId_; }
      set {
        appId_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "appKey" field.</summary>
    public const int AppKeyFieldNumber = 2;
    private string appKey_ = "";
    public string AppKey {
      get { return appKey_; }
      set {
        appKey_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "socialNetworkType" field.</summary>
    public const int SocialNetworkTypeFieldNumber = 3;
    /// <summary>
    /// 0 is the default and is never written; negative values are accepted.
    /// </summary>
    private int socialNetworkType_;
    public int SocialNetworkType {
      get { return socialNetworkType_; }
      set {
        socialNetworkType_ = value;
      }
    }

    /// <summary>Field number for the "userid" field.</summary>
    public const int UseridFieldNumber = 4;
    private string userid_ = "";
    public string Userid {
      get { return userid_; }
      set {
        userid_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    /// <summary>Field number for the "userName" field.</summary>
    public const int UserNameFieldNumber = 5;
    private string userName_ = "";
    public string UserName {
      get { return userName_; }
      set {
        userName_ = pb::ProtoPreconditions.CheckNotNull(value, "value");
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as Login);
    }

    /// <summary>
    /// Null gives false and the same instance gives true; otherwise all five fields must match,
    /// strings compared by value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(Login other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (AppId != other.AppId) return false;
      if (AppKey != other.AppKey) return false;
      if (SocialNetworkType != other.SocialNetworkType) return false;
      if (Userid != other.Userid) return false;
      if (UserName != other.UserName) return false;
      return true;
    }

    /// <summary>
    /// Starts at 1 and XORs in the hash of each non-default field, so fields left at default add
    /// nothing and equal messages hash alike.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      if (AppId.Length != 0) hash ^= AppId.GetHashCode();
      if (AppKey.Length != 0) hash ^= AppKey.GetHashCode();
      if (SocialNetworkType != 0) hash ^= SocialNetworkType.GetHashCode();
      if (Userid.Length != 0) hash ^= Userid.GetHashCode();
      if (UserName.Length != 0) hash ^= UserName.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    /// <summary>
    /// Each tag is the field number shifted left three bits plus the wire type. Text fields use
    /// type 2 (1&lt;&lt;3|2 = 10, and 42 for field 5); the integer uses type 0 (3&lt;&lt;3|0 = 24).
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (AppId.Length != 0) {
        output.WriteRawTag(10);
        output.WriteString(AppId);
      }
      if (AppKey.Length != 0) {
        output.WriteRawTag(18);
        output.WriteString(AppKey);
      }
      if (SocialNetworkType != 0) {
        output.WriteRawTag(24);
        output.WriteInt32(SocialNetworkType);
      }
      if (Userid.Length != 0) {
        output.WriteRawTag(34);
        output.WriteString(Userid);
      }
      if (UserName.Length != 0) {
        output.WriteRawTag(42);
        output.WriteString(UserName);
      }
    }

    /// <summary>
    /// Each field costs one tag byte plus its value. Example: SocialNetworkType 1 costs 1 + 1 = 2
    /// bytes, but -1 costs 1 + 10 = 11, because a negative int32 is written as a ten-byte varint.
    /// UserName "ab" costs 1 + 1 + 2 = 4.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (AppId.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppId);
      }
      if (AppKey.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(AppKey);
      }
      if (SocialNetworkType != 0) {
        size += 1 + pb::CodedOutputStream.ComputeInt32Size(SocialNetworkType);
      }
      if (Userid.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(Userid);
      }
      if (UserName.Length != 0) {
        size += 1 + pb::CodedOutputStream.ComputeStringSize(UserName);
      }
      return size;
    }

    /// <summary>
    /// A null source is ignored. Only non-default values copy over, so a merge cannot reset a field
    /// to "" or 0.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(Login other) {
      if (other == null) {
        return;
      }
      if (other.AppId.Length != 0) {
        AppId = other.AppId;
      }
      if (other.AppKey.Length != 0) {
        AppKey = other.AppKey;
      }
      if (other.SocialNetworkType != 0) {
        SocialNetworkType = other.SocialNetworkType;
      }
      if (other.Userid.Length != 0) {
        Userid = other.Userid;
      }
      if (other.UserName.Length != 0) {
        UserName = other.UserName;
      }
    }

    /// <summary>
    /// ReadTag returns 0 at end of input. Tags other than 10, 18, 24, 34 and 42 are skipped, and a
    /// field that repeats keeps its last value.
    /// </summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            AppId = input.ReadString();
            break;
          }
          case 18: {
            AppKey = input.ReadString();
            break;
          }
          case 24: {
            SocialNetworkType = input.ReadInt32();
            break;
          }
          case 34: {
            Userid = input.ReadString();
            break;
          }
          case 42: {
            UserName = input.ReadString();
            break;
          }
        }
      }
    }

  }

}
