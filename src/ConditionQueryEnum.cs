/// <summary>
/// Condition queries over precondition or postcondition sets, or over one single condition.
/// </summary>
public enum ConditionQueryEnum {AllPreconditionsFulfilled, AllPreconditionsNotFulfilled, AllPostconditionsFulfilled, AllPostconditionsNotFulfilled, IsConditionFulfilled}
