/// <summary>
/// What the main-screen overlay and the parents page read and change: the promotion, sound and
/// music settings, and opening and closing the parents page.
/// </summary>
public interface IMainScreenOverlayConnector {

	bool GetShowPromotion();
	bool GetSoundEnabled();
	bool GetMusicEnabled();

	void SetShowPromotion(bool on);
	void SetSoundEnabled(bool on);
	void SetMusicEnabled(bool on);

	void CloseParentsPage();
	void OpenParentsPage();
}
