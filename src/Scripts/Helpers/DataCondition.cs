/*
 * Base for a yes-or-no condition whose IsConditionMet passes when the subclass check equals
 * _needsToBeTrue, so a condition can be inverted by passing false.
 */
using UnityEngine;


public abstract class DataCondition
{
	protected bool _needsToBeTrue;
	protected abstract bool CheckCondition();
	
	
	public DataCondition(bool needsToBeTrue)
	{
		_needsToBeTrue = needsToBeTrue;
	}

	public bool IsConditionMet()
	{
		return CheckCondition() == _needsToBeTrue;
	}
}
