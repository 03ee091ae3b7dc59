/*
 * Defines two protobuf login reply messages: LoginSuccessfull, which holds an optional nested
 * PlayerBaseInfo in field 1, and LoginFaild, which holds an ErrorCode enum in field 1. Each
 * message has a shared MessageParser. The parser's factory makes an empty instance and fills it
 * through MergeFrom(CodedInputStream). WriteTo and CalculateSize walk the same fields under the
 * same tests, so the size they report matches the bytes written. Both follow proto3 presence
 * rules: a null nested message or a zero enum value is left off the wire, treated as absent when
 * merging, and left out of the hash.
 */
using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
#pragma warning disable 1591, 0612, 3021
namespace Msg {

  /// <summary>
  /// Success reply. Its only state is the nested player data reference, which is null when field 1
  /// was not received.
  /// </summary>
  public sealed class LoginSuccessfull : pb::IMessage<LoginSuccessfull> {
    private static readonly pb::MessageParser<LoginSuccessfull> _parser = new pb::MessageParser<LoginSuccessfull>(() => new LoginSuccessfull());
    public static pb::MessageParser<LoginSuccessfull> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      // Resolves to the fourth message type listed in LoginReflection's file descriptor, so this
      // index is tied to the order of messages there.
      get { return LoginReflection.Descriptor.MessageTypes[3]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LoginSuccessfull() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LoginSuccessfull(LoginSuccessfull other) : this() {
      // The nested value is taken through PlayerBaseInfo.Clone(). A null field stays null rather
      // than being created.
      PlayerBaseInfo = other.playerBaseInfo_ != null ? other.PlayerBaseInfo.Clone() : null;
    }

    public LoginSuccessfull Clone() {
      return new LoginSuccessfull(this);
    }

    /// <summary>Field number for the "playerBaseInfo" field.</summary>
    public const int PlayerBaseInfoFieldNumber = 1;
    private PlayerBaseInfo playerBaseInfo_;
    /// <summary>
    /// 玩家基础数据
    /// </summary>
    public PlayerBaseInfo PlayerBaseInfo {
      get { return playerBaseInfo_; }
      set {
        playerBaseInfo_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LoginSuccessfull);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LoginSuccessfull other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      // object.Equals handles null on either side, so two messages without player data compare
      // equal.
      if (!object.Equals(PlayerBaseInfo, other.PlayerBaseInfo)) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The hash starts at 1, and the nested hash is XORed in only when present, so an empty
      // message always hashes to 1.
      if (playerBaseInfo_ != null) hash ^= PlayerBaseInfo.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      if (playerBaseInfo_ != null) {
        // Tag 10 is (field 1 << 3) | wire type 2, the length-delimited type protobuf uses for
        // nested messages.
        output.WriteRawTag(10);
        output.WriteMessage(PlayerBaseInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      if (playerBaseInfo_ != null) {
        // The 1 counts the single tag byte, and ComputeMessageSize adds the length prefix plus the
        // body. For example, a 5-byte body gives 1 + 1 + 5 = 7.
        size += 1 + pb::CodedOutputStream.ComputeMessageSize(PlayerBaseInfo);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LoginSuccessfull other) {
      if (other == null) {
        return;
      }
      // The incoming nested message is merged field by field into the existing one rather than
      // replacing it, and this side's instance is created first when it has none.
      if (other.playerBaseInfo_ != null) {
        if (playerBaseInfo_ == null) {
          playerBaseInfo_ = new PlayerBaseInfo();
        }
        PlayerBaseInfo.MergeFrom(other.PlayerBaseInfo);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      // ReadTag returns 0 at the end of input, which ends the loop. Tags not listed are skipped,
      // so unknown fields from the sender are dropped.
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 10: {
            if (playerBaseInfo_ == null) {
              playerBaseInfo_ = new PlayerBaseInfo();
            }
            // ReadMessage merges into the existing instance, so if field 1 appears twice in the
            // stream, both occurrences are combined.
            input.ReadMessage(playerBaseInfo_);
            break;
          }
        }
      }
    }

  }

  /// <summary>
  /// Failure reply carrying one ErrorCode. The enum's zero member, AccountOrPasswardNotMatch, is
  /// also the field's default.
  /// </summary>
  public sealed class LoginFaild : pb::IMessage<LoginFaild> {
    private static readonly pb::MessageParser<LoginFaild> _parser = new pb::MessageParser<LoginFaild>(() => new LoginFaild());
    public static pb::MessageParser<LoginFaild> Parser { get { return _parser; } }

    public static pbr::MessageDescriptor Descriptor {
      get { return LoginReflection.Descriptor.MessageTypes[4]; }
    }

    pbr::MessageDescriptor pb::IMessage.Descriptor {
      get { return Descriptor; }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LoginFaild() {
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public LoginFaild(LoginFaild other) : this() {
      code_ = other.code_;
    }

    public LoginFaild Clone() {
      return new LoginFaild(this);
    }

    /// <summary>Field number for the "code" field.</summary>
    public const int CodeFieldNumber = 1;
    private global::Msg.LoginFaild.Types.ErrorCode code_ = global::Msg.LoginFaild.Types.ErrorCode.AccountOrPasswardNotMatch;
    /// <summary>
    /// 帐号或密码错误
    /// </summary>
    public global::Msg.LoginFaild.Types.ErrorCode Code {
      get { return code_; }
      set {
        code_ = value;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override bool Equals(object other) {
      return Equals(other as LoginFaild);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public bool Equals(LoginFaild other) {
      if (ReferenceEquals(other, null)) {
        return false;
      }
      if (ReferenceEquals(other, this)) {
        return true;
      }
      if (Code != other.Code) return false;
      return true;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override int GetHashCode() {
      int hash = 1;
      // The default code is kept out of the hash, matching the fact that it is never written.
      if (Code != global::Msg.LoginFaild.Types.ErrorCode.AccountOrPasswardNotMatch) hash ^= Code.GetHashCode();
      return hash;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public override string ToString() {
      return pb::JsonFormatter.ToDiagnosticString(this);
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void WriteTo(pb::CodedOutputStream output) {
      // A message holding the zero code writes nothing and its size is 0. With LoginRepeat (2),
      // the bytes are 0x08 0x02 and CalculateSize returns 1 + 1 = 2.
      if (Code != global::Msg.LoginFaild.Types.ErrorCode.AccountOrPasswardNotMatch) {
        output.WriteRawTag(8);
        output.WriteEnum((int) Code);
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public int CalculateSize() {
      int size = 0;
      // This uses the same default test as WriteTo, so the reported size equals the bytes actually
      // written.
      if (Code != global::Msg.LoginFaild.Types.ErrorCode.AccountOrPasswardNotMatch) {
        size += 1 + pb::CodedOutputStream.ComputeEnumSize((int) Code);
      }
      return size;
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(LoginFaild other) {
      if (other == null) {
        return;
      }
      // Only a non-default code overwrites, so merging in a message that holds
      // AccountOrPasswardNotMatch leaves the current code unchanged.
      if (other.Code != global::Msg.LoginFaild.Types.ErrorCode.AccountOrPasswardNotMatch) {
        Code = other.Code;
      }
    }

    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public void MergeFrom(pb::CodedInputStream input) {
      uint tag;
      while ((tag = input.ReadTag()) != 0) {
        switch(tag) {
          default:
            input.SkipLastField();
            break;
          case 8: {
            // Tag 8 is field 1 as a varint. The C# cast keeps a number outside the declared
            // members as a plain enum value.
            code_ = (global::Msg.LoginFaild.Types.ErrorCode) input.ReadEnum();
            break;
          }
        }
      }
    }

    /// <summary>Nested types declared in the message.</summary>
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute]
    public static class Types {
      /// <summary>
      /// 错误码
      /// </summary>
      public enum ErrorCode {
        /// <summary>
        /// Zero is the proto3 default, so on the wire this code cannot be told apart from an unset
        /// field.
        /// </summary>
        [pbr::OriginalName("AccountOrPasswardNotMatch")] AccountOrPasswardNotMatch = 0,
        /// <summary>
        /// 无效id
        /// </summary>
        [pbr::OriginalName("AccIDInvalid")] AccIdinvalid = 1,
        /// <summary>
        /// 重复登录
        /// </summary>
        [pbr::OriginalName("LoginRepeat")] LoginRepeat = 2,
        /// <summary>
        /// 内部错误
        /// </summary>
        [pbr::OriginalName("InnerError")] InnerError = 3,
      }

    }

  }

}
