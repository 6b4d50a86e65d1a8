#!/usr/bin/env bash
# Runs bin/InstallUtil.exe on bin/SetupCpn.dll as the README does, one test a job. Run by `make test`.
cd "$(dirname "$0")/.." || exit 1
export MONO_IOMAP=all
pass=0 fail=0

fresh() {
	export XDG_CONFIG_HOME=$(mktemp -d)
	ini=$XDG_CONFIG_HOME/HyperNova/SuperCycleItems.ini
}

run() {
	out=$(mono bin/InstallUtil.exe "$@" bin/SetupCpn.dll 2>&1)
	rc=$?
	return $rc
}

check() {
	if "$1"; then pass=$((pass + 1)); else fail=$((fail + 1)); echo "FAIL: $1"; printf '%s\n' "$out"; fi
}

# Installs to bin/app, then again to another folder: each key stands once, with the later paths.
install_writes_settings_and_starts_program() {
	local app=$(mktemp -d)/App/
	mkdir "$app" && cp bin/app/HyperMemory.exe "$app"
	fresh
	run /targ=$PWD/bin/app/ && run /targ=$app
	[ $rc = 0 ] && [[ $out == *"HyperMemory.exe started"* ]] &&
		[ "$(grep -c . "$ini")" = 3 ] && grep -qx '\[---SETINGS---\]' "$ini" &&
		grep -qxF "FILE-Html=${app}演示文档\\极超记忆自述-Html.mem_html" "$ini" &&
		grep -qxF "FILE-Pdf=${app}演示文档\\极超记忆自述（紧凑单列）PDF.mem_pdf" "$ini"
}

install_without_targ_fails_and_writes_nothing() {
	fresh
	run
	[ $rc != 0 ] && [ ! -e "$ini" ] && [[ $out == *"Object reference not set"* ]]
}

uninstall_completes() {
	fresh
	run /u
	[ $rc = 0 ]
}

check install_writes_settings_and_starts_program
check install_without_targ_fails_and_writes_nothing
check uninstall_completes
echo "$pass passed, $fail failed"
[ $fail = 0 ]
