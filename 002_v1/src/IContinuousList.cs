/*
 * Contract for a list view over items constrained to IContinuousListData: InitView takes the data
 * list and a start index (0 by default), and later calls update, refresh or clear it.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IContinuousList<TData> where TData : IContinuousListData {
    
    void InitView(List<TData> inDataList, int inStartIndex = 0);

    float GetNormalizedScrollMomentum();

    void UpdateData(TData updatedData);
    void SetStartIndex(int inStartIndex);
    void SetInitData(List<TData> inDataList);
    void RefreshView(int startFromIndex = -1);
    void Clear();
    void RunVisibilityCheck(int itemNumber);

}
