/*
 * Key-value storage contract for strings and ints, with existence checks, conditional and
 * incremental writes, and deletion of one key or all keys.
 */
using UnityEngine;

public interface IPersistentStorage
{
    bool Exists(string key);
    bool SetStringIfNotExist(string key, string value);
    string GetString(string key);
    bool SetString(string key, string value);
	int GetInt( string key );
	void SetInt( string key, int value );
	void IncreaseInt( string key , int value );
	bool DecreaseIntMinZero( string key , int value );
	void DeleteKey( string key );
	void DeleteAll();
}
