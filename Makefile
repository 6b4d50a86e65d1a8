MCS = mcs

all: bin/SetupCpn.dll bin/libkernel32.so bin/InstallUtil.exe bin/app/HyperMemory.exe

bin/SetupCpn.dll: src/InstallerCpn.cs
	@mkdir -p $(@D)
	$(MCS) -target:library -r:System.Configuration.Install.dll -out:$@ $<

bin/libkernel32.so: stubs/kernel32.c
	@mkdir -p $(@D)
	$(CC) -shared -fPIC -o $@ $<

bin/InstallUtil.exe: stubs/InstallUtil.cs
	@mkdir -p $(@D)
	$(MCS) -r:System.Configuration.Install.dll -out:$@ $<

bin/app/HyperMemory.exe: stubs/InstalledProgram.cs
	@mkdir -p $(@D)
	$(MCS) -out:$@ $<

test: all
	bash tests/install.sh

.PHONY: all test
