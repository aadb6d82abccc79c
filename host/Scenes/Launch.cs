using UnityEngine;

// The first two scenes: the fork that picks the splash on the first launch, and the splash.
public static class Launch
{
	[Scene("IntroFork")]
	static void IntroForkScene()
	{
		Build.MainCamera();
		Build.Obj("IntroFork").AddComponent<IntroFork>();
	}

	[Scene("Splash")]
	static void SplashScene()
	{
		Build.MainCamera();
		Build.LanguageRoots();
		Splash splash = Build.Obj("Splash").AddComponent<Splash>();
		splash.m_EnterButton = Build.Control<UIButton>("EnterButton", splash.gameObject, splash, "StartFrontEnd", 0, -200);
	}
}
