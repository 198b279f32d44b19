/// <summary>
/// The messages the game sends through DDEvent.
/// </summary>
public enum GameEventType
{
    JK_金块值变更消息,
    YB_银币值变更消息,
    ChangeCoin_修改金币的个数
}
