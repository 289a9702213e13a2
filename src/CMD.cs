/// <summary>
/// 当前该谁做什么：决定牌列表的title显示什么标语
/// </summary>
public enum CMD
{
    /// <summary>
    /// Members take implicit values from 0 in declaration order, so inserting one renumbers every
    /// member after it.
    /// </summary>
    system_allocation_role,
    jack_choose_card,
    showJackCard,
    system_allocation_card,
    detective_choose_firstcard,
    detective_choose_secondcard,
    jack_choose_firstcard,
    jack_choose_secondcard,
    holmes_choose_innocent,
}
